using System;
using System.Reflection;
using System.Runtime.InteropServices;
namespace ZenbeNia.Device
{
    /// <summary>
    /// 播放系统内声音
    /// </summary>
    public class SoundPlay
    {

        [DllImport("CoreDll.DLL", SetLastError = true)]
        private static extern int PlaySound(string szSound, IntPtr hMod, int flags);

        [DllImport("CoreDll.DLL", SetLastError = true)]
        private static extern int PlaySound(byte[] szSound, IntPtr hMod, int flags);
        private enum Flags
        {
            SND_SYNC = 0x0000,
            /* play synchronously (default) */
            SND_ASYNC = 0x0001,
            /* play asynchronously */
            SND_NODEFAULT = 0x0002,/* silence (!default) if sound not found */
            SND_MEMORY = 0x0004,
            /* pszSound points to a memory file */
            SND_LOOP = 0x0008,
            /* loop the sound until next sndPlaySound */
            SND_NOSTOP = 0x0010,
            /* don't stop any currently playing sound */

            SND_NOWAIT = 0x00002000, /* don't wait if the driver is busy */
            SND_ALIAS = 0x00010000, /* name is a registry alias */
            SND_ALIAS_ID = 0x00110000, /* alias is a predefined id */
            SND_FILENAME = 0x00020000, /* name is file name */
            SND_RESOURCE = 0x00040004, /* name is resource name or atom */
        }

        private SoundPlay()
        {
        }


        /// <summary>
        ///  播放WAV文件
        /// </summary>
        /// <param name="stype">此模块中的文件<see cref="SoundType"/></param>
        public static void Play(SoundType stype)
        {
            // The resource name is built from the lowercased enum name, so each SoundType member
            // needs an embedded file of that exact name, for example
            // "ZenbeNia.Device.Resources.<name>.wav".
            string resourceName = string.Format("ZenbeNia.Device.Resources.{0}.wav", stype.ToString().ToLower());
            System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
            byte[] wav = new byte[stream.Length];
            stream.Read(wav, 0, wav.Length);
            // SND_MEMORY makes the call read the WAV bytes from the array instead of a path, and
            // SND_ASYNC returns before playback ends.
            PlaySound(wav, IntPtr.Zero, (int)Flags.SND_ASYNC | (int)Flags.SND_MEMORY);
        }

        /// <summary>
        ///  播放WAV文件
        /// </summary>
        /// <param name="filename">.WAV文件的完整路径名</param>
        public static void Play(string filename)
        {

            // SND_FILENAME makes the string be read as a file path rather than a registry alias;
            // the call returns at once because of SND_ASYNC.
            PlaySound(filename, IntPtr.Zero, (int)Flags.SND_ASYNC | (int)Flags.SND_FILENAME);
        }
    }
}
