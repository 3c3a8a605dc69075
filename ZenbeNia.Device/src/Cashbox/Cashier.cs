namespace ZenbeNia.Device.Cashbox
{
    /// <summary>
    /// 钱箱
    /// </summary>
    public class Cashier
    {
        /// <summary>
        /// 构造钱箱对象
        /// </summary>
        private Cashier()
        {
        }

        /// <summary>
        /// 打开钱箱
        /// </summary>
        public static void Open()
        {
            // Delegates to the native layer with no return value, so a failed drawer open is not
            // reported to the caller.
            PosModule.SpOpenMoney();
        }
    }
}
