/*
 * Serves as a base for device classes that report text. A derived class calls ShowMessage, which
 * stores the text for the Message property and then passes it to each handler attached to
 * ShowMessageEvent. With no handler attached, the text is only stored.
 */
namespace ZenbeNia.Device
{
    /// <summary>
    /// 设备消息基类
    /// </summary>
    public abstract class DeviceMessager
    {
        /// <summary>
        /// This starts empty, so Message returns an empty string until the first ShowMessage call.
        /// </summary>
        private string msg = string.Empty;

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="msg"></param>
        protected void ShowMessage(string msg)
        {
            this.msg = msg;
            if (showmsg != null)
            {
                showmsg(msg);
            }
        }

        /// <summary>
        /// 获取设备消息
        /// </summary>
        protected string Message
        {
            get { return msg; }
        }

        private ShowMessageHandler showmsg;
        /// <summary>
        /// 消息事件
        /// </summary>
        public event ShowMessageHandler ShowMessageEvent
        {
            add
            {
                showmsg += value;
            }
            remove
            {
                showmsg -= value;
            }
        }



    }
}
