/*
 * Wraps native handheld-terminal calls for a barcode scanner and a printer in static helpers. When
 * the Scanner type is first used, its static constructor builds sound-file paths next to the
 * executing assembly, records which of those files exist, and reads the feedback mode from the
 * registry. A scan fills a fixed-size byte buffer through a native call, decodes it, and strips
 * the NUL padding. Any exception during a scan is swallowed and reported as the text "Scan
 * Error!". Feedback methods choose between a wav file, a built-in sound, the beeper and vibration.
 * PosModule holds the P/Invoke declarations, and Printer forwards to the print entry points,
 * bracketing a write with start and stop calls in PrintDataString.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ZenbeNia.Device.Scan
{
	/// <summary>
	/// All state here is static and set in the static constructor, so every caller in the process
	/// shares one buffer size, one feedback mode and one set of sound-file flags.
	/// </summary>
	public class Scanner
	{


		/// <summary>
		/// Holds the directory of the executing assembly's CodeBase. For example, "\App\Scan.dll"
		/// gives "\App", and the error sound path then becomes "\App\ScanError.wav".
		/// </summary>
		static string fileDirectory;

		static string errorsSound;

		static string scanSound;

		static string emptySound;

		/// <summary>
		/// These three flags are checked only once, at type initialization. A wav file added or
		/// removed later is not noticed until the process restarts.
		/// </summary>
		static bool isExistsErrorsSound;

		static bool isExistsScanSound;

		static bool isExistsEmptySound;

		/// <summary>
		/// Public and writable. The registry value replaces the default in the static constructor,
		/// and only ScanErrorsSound reads it afterwards.
		/// </summary>
		public static ScanSoundType _scansoundtype;

		/// <summary>
		/// Sets both the size of the buffer allocated for each scan and the maximum length handed
		/// to the native scan call.
		/// </summary>
		private static int dim2BarLength;
		static Scanner()
		{
			string text = System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase;
			Scanner.fileDirectory = System.IO.Path.GetDirectoryName(text);
			Scanner.errorsSound =  string.Format("{0}\\ScanError.wav",Scanner.fileDirectory);
			Scanner.scanSound =   string.Format("{0}\\ScanSound.wav",Scanner.fileDirectory);
			Scanner.emptySound =  string.Format("{0}\\ScanEmpty.wav",Scanner.fileDirectory);
			Scanner.isExistsErrorsSound = false;
			Scanner.isExistsScanSound = false;
			Scanner.isExistsEmptySound = false;
			Scanner._scansoundtype = ScanSoundType.Sound;
			Scanner.dim2BarLength = 2048;
			// If a file is missing, the matching feedback method falls back to a built-in
			// SoundType sound instead of playing the file.
			if (System.IO.File.Exists(Scanner.errorsSound))
			{
				Scanner.isExistsErrorsSound = true;
			}
			if (System.IO.File.Exists(Scanner.scanSound))
			{
				Scanner.isExistsScanSound = true;
			}
			if (System.IO.File.Exists(Scanner.emptySound))
			{
				Scanner.isExistsEmptySound = true;
			}
			// Replaces the Sound default set above. If the driver key is absent, GetScanSound
			// returns 0.
			Scanner._scansoundtype = Scanner.GetScanSound();
		}

		/// <summary>
		/// Powers the scanner module on through the native layer. Deinitilize makes the matching
		/// power-off call.
		/// </summary>
		public static void Initilize()
		{
			PosModule.SpScanPwrOn();
		}

		/// <summary>
		/// Takes effect on the next StartScan or StartScanDim2 call. A negative value makes the
		/// array allocation throw, and 0 makes array[0] throw. Both are caught and turn into "Scan
		/// Error!".
		/// </summary>
		public static int Dim2BarLen
		{
			get
			{
				return Scanner.dim2BarLength;
			}
			set
			{
				Scanner.dim2BarLength = value;
			}
		}

		public static void Deinitilize()
		{
			PosModule.SpScanPwrOff();
		}

		/// <summary>
		/// Scans without a reminder, because ScanType.None skips SpScanReminder.
		/// </summary>
		public static string StartScan()
		{
			return Scanner.StartScan(ScanType.None);
		}

		/// <summary>
		/// The reminder is sent only after the native scan and the decoding have finished without
		/// an exception. A failed scan returns "Scan Error!" with no reminder.
		/// </summary>
		public static string StartScan(ScanType mode)
		{
			string result;
			try
			{
				byte[] array = new byte[dim2BarLength];
				// Passing ref array[0] pins the first element, so the native side writes straight
				// into the managed buffer. If dim2BarLength is 0, indexing array[0] throws and the
				// caller gets "Scan Error!".
				PosModule.SpStartScan(ref array[0], dim2BarLength);
				// Encoding.ASCII turns every byte above 0x7F into '?', so non-ASCII payloads are
				// mangled here. StartScanDim2 lets the caller choose the encoding instead.
				string text = Encoding.ASCII.GetString(array, 0, dim2BarLength);
				// TrimEnd('\0') strips only the NUL padding. For example, 13 digits in a 2048-byte
				// buffer give a 13-character string.
				text = text.TrimEnd('\0');
				if (mode != ScanType.None)
				{
					PosModule.SpScanReminder((int)mode);
				}
				result = text;
			}
			catch
			{
				result = "Scan Error!";
			}
			return result;
		}

		/// <summary>
		/// Uses the uint overload of SpStartScan and sends the reminder before decoding. A null
		/// coder throws at GetString, which is caught and gives "Scan Error!", but only after the
		/// reminder has already played.
		/// </summary>
		public static string StartScanDim2(ScanType mode, Encoding coder)
		{
			string result;
			try
			{
				byte[] array = new byte[dim2BarLength];
				PosModule.SpStartScan(ref array[0], (uint)dim2BarLength);
				if (mode != ScanType.None)
				{
					PosModule.SpScanReminder((int)mode);
				}
				// The whole buffer is decoded before the trailing NULs are trimmed. With UTF-8,
				// for example, a 3-byte CJK character followed by 2045 zero bytes gives 1
				// character plus 2045 NULs, and trimming leaves just the 1 character.
				string barStr = coder.GetString(array, 0, dim2BarLength);
				result = barStr.TrimEnd('\0');
			}
			catch
			{
				result = "Scan Error!";
			}
			return result;
		}

		public static string StartScanDim2(ScanType mode)
		{
			return StartScanDim2(mode, Encoding.UTF8);
		}

		/// <summary>
		/// The mode passed in is used, not the one read from the registry. A value outside the
		/// five listed cases gives no feedback at all.
		/// </summary>
		public static void ScanSuccessSound(ScanSoundType soundType)
		{
			switch (soundType)
			{
			case ScanSoundType.Sound:
				// Prefers the wav file found at type initialization and otherwise plays the
				// built-in scan sound.
				if (Scanner.isExistsScanSound)
				{
					SoundPlay.Play(Scanner.scanSound);
				}
				else
				{
					SoundPlay.Play(SoundType.ScanSound);
				}
				break;
			case ScanSoundType.Beep:
				// The success beep passes 1 to SpBeeper, while ScanErrorsSound passes 0, so the
				// two outcomes can sound different.
				PosModule.SpBeeper(1);
				break;
			case ScanSoundType.Motor:
				PosModule.SpSingleVibrate();
				break;
			case ScanSoundType.BeepAndMotor:
				PosModule.SpBeeper(1);
				PosModule.SpSingleVibrate();
				break;
			case ScanSoundType.SoundAndMotor:
				if (Scanner.isExistsScanSound)
				{
					SoundPlay.Play(Scanner.scanSound);
				}
				else
				{
					SoundPlay.Play(SoundType.ScanSound);
				}
				PosModule.SpSingleVibrate();
				break;
			}
		}

		/// <summary>
		/// Unlike ScanSuccessSound, this method takes no argument and uses the registry-derived
		/// _scansoundtype. Any value outside the five cases gives no feedback.
		/// </summary>
		public static void ScanErrorsSound()
		{
			switch (Scanner._scansoundtype)
			{
			case ScanSoundType.Sound:
				if (Scanner.isExistsErrorsSound)
				{
					SoundPlay.Play(Scanner.errorsSound);
				}
				else
				{
					SoundPlay.Play(SoundType.ScanError);
				}
				break;
			case ScanSoundType.Beep:
				PosModule.SpBeeper(0);
				break;
			case ScanSoundType.Motor:
				PosModule.SpSingleVibrate();
				break;
			case ScanSoundType.BeepAndMotor:
				PosModule.SpBeeper(0);
				PosModule.SpSingleVibrate();
				break;
			case ScanSoundType.SoundAndMotor:
				if (Scanner.isExistsErrorsSound)
				{
					SoundPlay.Play(Scanner.errorsSound);
				}
				else
				{
					SoundPlay.Play(SoundType.ScanError);
				}
				PosModule.SpSingleVibrate();
				break;
			}
		}

		/// <summary>
		/// Ignores _scansoundtype, so the empty sound plays even in the Beep or Motor modes. It
		/// uses the wav file if it existed at initialization, and otherwise the built-in sound.
		/// </summary>
		public static void ScanWainingSound()
		{
			if (Scanner.isExistsEmptySound)
			{
				SoundPlay.Play(Scanner.emptySound);
			}
			else
			{
				SoundPlay.Play(SoundType.ScanEmpty);
			}
		}

		public static void ResetScan()
		{
			PosModule.SpReSetScan();
		}

		/// <summary>
		/// Returns true only when the native call returns exactly 1. Any other return code is
		/// reported as false. The third argument is fixed at 0.
		/// </summary>
		public static bool SetScanBarcodeType(BarcodeType barcodeType, bool enable)
		{
			return PosModule.SpSetScanCode((int)barcodeType, enable, 0) == 1;
		}

		public static void StartScanToPc()
		{
			PosModule.SpScanToPC();
		}

		/// <summary>
		/// If the key is missing, the result is 0. If the ScanSound value is missing, the default
		/// "0" converts to 0. The integer is cast to ScanSoundType without a range check, so an
		/// unlisted number reaches the switch statements and matches no case.
		/// </summary>
		private static ScanSoundType GetScanSound()
		{
			Microsoft.Win32.RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;
			Microsoft.Win32.RegistryKey driverKey = localMachine.OpenSubKey("Drivers\\BuiltIn\\SalesPIOCtr", true);
			int num;
			if (driverKey == null)
			{
				num = 0;
			}
			else
			{
				num = Convert.ToInt32(driverKey.GetValue("ScanSound", "0"));
			}
			if (driverKey != null)
			{
				// The subkey is closed before LocalMachine so that no registry handle stays open
				// after the read.
				driverKey.Close();
			}
			localMachine.Close();
			return (ScanSoundType)num;
		}

		/// <summary>
		/// The -1 seed is not in the lookup table, so if SpGetCodeID leaves it unchanged, the
		/// result is an empty string.
		/// </summary>
		public static string GetCodeType()
		{
			int codeType = -1;
			PosModule.SpGetCodeID(ref codeType);
			return GetCodeType(codeType);
		}

		/// <summary>
		/// Maps the IDs 0 to 60 and 71 to 83 to names. For example, 12 gives "EAN13" and 0 gives
		/// "Unknow". The IDs 61 to 70, negative numbers and anything above 83 give an empty string.
		/// ID 45 returns a name written in Chinese characters.
		/// </summary>
		public static string GetCodeType(int codeID)
		{
			if (codeID == 0)
			{
				return "Unknow";
			}
			if (codeID == 1)
			{
				return "Aztec Code";
			}
			if (codeID == 2)
			{
				return "Aztec MESA";
			}
			if (codeID == 3)
			{
				return "Codabar";
			}
			if (codeID == 4)
			{
				return "Code 11";
			}
			if (codeID == 5)
			{
				return "Code 128";
			}
			if (codeID == 6)
			{
				return "Code 39";
			}
			if (codeID == 7)
			{
				return "Code 49";
			}
			if (codeID == 8)
			{
				return "Code93 or Code93i";
			}
			if (codeID == 9)
			{
				return "EAN UCC Composite";
			}
			if (codeID == 10)
			{
				return "Data Matrix";
			}
			if (codeID == 11)
			{
				return "EAN8";
			}
			if (codeID == 12)
			{
				return "EAN13";
			}
			if (codeID == 13)
			{
				return "Interleaved 2 of 5";
			}
			if (codeID == 14)
			{
				return "Maxicode";
			}
			if (codeID == 15)
			{
				return "Micro PDF417";
			}
			if (codeID == 16)
			{
				return "OCR";
			}
			if (codeID == 17)
			{
				return "PDF417";
			}
			if (codeID == 18)
			{
				return "US Postnet";
			}
			if (codeID == 19)
			{
				return "QR Code";
			}
			if (codeID == 20)
			{
				return "GS1 DataBar /GS1 DataBar Limited / GS1 DataBar Expanded (RSS)";
			}
			if (codeID == 21)
			{
				return "UPCA";
			}
			if (codeID == 22)
			{
				return "UPC-E0";
			}
			if (codeID == 23)
			{
				return "UPC-E1";
			}
			if (codeID == 24)
			{
				return "ISBT 128";
			}
			if (codeID == 25)
			{
				return "British Post";
			}
			if (codeID == 26)
			{
				return "Canadian Post";
			}
			if (codeID == 27)
			{
				return "Australian postal";
			}
			if (codeID == 28)
			{
				return "straight 2 of 5  IATA";
			}
			if (codeID == 29)
			{
				return "Codablock F";
			}
			if (codeID == 30)
			{
				return "Japan Postal";
			}
			if (codeID == 31)
			{
				return "US Planet";
			}
			if (codeID == 32)
			{
				return "KIX (Netherlands) Post";
			}
			if (codeID == 33)
			{
				return "MSI";
			}
			if (codeID == 34)
			{
				return "TLC 39";
			}
			if (codeID == 35)
			{
				return "Trioptic Code 39";
			}
			if (codeID == 36)
			{
				return "Code 32";
			}
			if (codeID == 37)
			{
				return "Matrix 2 of 5";
			}
			if (codeID == 38)
			{
				return "UK/Plessey";
			}
			if (codeID == 39)
			{
				return "China Post";
			}
			if (codeID == 40)
			{
				return "Korea Post";
			}
			if (codeID == 41)
			{
				return "Telepen";
			}
			if (codeID == 42)
			{
				return "Coupon Code";
			}
			if (codeID == 43)
			{
				return "Post US4";
			}
			if (codeID == 44)
			{
				return "GS1-128";
			}
			if (codeID == 45)
			{
				return "汉信码";
			}
			if (codeID == 46)
			{
				return "UK Postal";
			}
			if (codeID == 47)
			{
				return "Bookland EAN";
			}
			if (codeID == 48)
			{
				return "UPC-A or UPC-E or UPC-E1 or EAN-8 or EAN-13";
			}
			if (codeID == 49)
			{
				return "Code39 or Code32";
			}
			if (codeID == 50)
			{
				return "UCC/EAN-128";
			}
			if (codeID == 51)
			{
				return "4State Postal";
			}
			if (codeID == 52)
			{
				return "Chinese 2 of 5";
			}
			if (codeID == 53)
			{
				return "UPC-A or EAN13";
			}
			if (codeID == 54)
			{
				return "Industrial 2 of 5";
			}
			if (codeID == 55)
			{
				return "China Finance";
			}
			if (codeID == 56)
			{
				return "NEC 2 of 5";
			}
			if (codeID == 57)
			{
				return "Intelligent Mail Bar Code";
			}
			if (codeID == 58)
			{
				return "Korean 3 of 5";
			}
			if (codeID == 59)
			{
				return "UPU FICS Postal";
			}
			if (codeID == 60)
			{
				return "Signature Capture";
			}
			if (codeID == 71)
			{
				return "STRT 2 of 5";
			}
			if (codeID == 72)
			{
				return "Code 16K";
			}
			if (codeID == 73)
			{
				return "Posi Code";
			}
			if (codeID == 74)
			{
				return "IDTAG";
			}
			if (codeID == 75)
			{
				return "Grid Matrix Code";
			}
			if (codeID == 76)
			{
				return "Label Code 4";
			}
			if (codeID == 77)
			{
				return "Label Code 5";
			}
			if (codeID == 78)
			{
				return "Discrete (Standard) 2 of 5";
			}
			if (codeID == 79)
			{
				return "UPC-D";
			}
			if (codeID == 80)
			{
				return "NW-7";
			}
			if (codeID == 81)
			{
				return "ISSN";
			}
			if (codeID == 82)
			{
				return "Scanlet";
			}
			if (codeID == 83)
			{
				return "Cue Code";
			}
			return "";
		}

		/// <summary>
		/// Passes the mode number to the native layer unchanged, with no validation.
		/// </summary>
		public static void SetTrigger(int mode)
		{
			PosModule.SpSetTrigger(mode);
		}
	}
}

namespace ZenbeNia.Device
{
	/// <summary>
	/// Most of these imports are internal. The public ones, such as SpSetTrigger, the int overload
	/// of SpStartScan and SpGetCodeID, can also be called directly by code outside this assembly.
	/// </summary>
	public class PosModule
	{

		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpRPwrOn();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpRPwrOff();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool SpRStartScan();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool SpRStopScan();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool SpRConfig(int range, int mode);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpRClearList();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpRGetResult(byte[] datas,int datasLen,ref int plen);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpScanToPC();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpScanPwrOn();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpScanPwrOff();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpScanReminder(int mode);
		
		/// <summary>
		/// Both SpStartScan overloads bind to the same export and differ only in the managed type
		/// of the length. StartScanDim2 uses this uint form.
		/// </summary>
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpStartScan(ref byte barCode,uint barLen);
		
		[DllImport("spHardWareInterface.dll")]
		public static extern void SpSetTrigger(int mode);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpSetScanCode(int dwcode,bool state,int dwexten);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpReSetScan();
		
		/// <summary>
		/// StartScan uses this int-length form. Callers pass ref to the first array element so that
		/// the native side writes into the pinned managed buffer.
		/// </summary>
		[DllImport("spHardWareInterface.dll")]
		public static extern int SpStartScan(ref byte cBar, int barLen);
		
		[DllImport("spHardWareInterface.dll")]
		public static extern int SpGetCodeID(ref int code);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpGetBatStatePercent(ref int pBatPerc);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool SpGetSerialNumber(byte[] sernum,ref int len);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpHardWareInit();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpHardWareDeInit();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpReadSignal();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpReadSIMCARDIMSI(byte[] ID);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpGPRSConnect(ref int pSignal);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpGPRSDisConnect();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpAutoSleepEN();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpAutoSleepDI();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpSetSleepTime(uint time);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool SpSetTime(ref SystemTime st);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpSleep();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpGetBatState(ref uint pBatVol);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpCloseLCD();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpOpenLCD();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool SpPowerOffSystem();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpGetCurrentIM(ref int dwCurrentIM);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpSetCurrentIM(int dwCode);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpGetSysVersion(ref int dwVersion);
		
		[DllImport("spHardWareInterface.dll")]
		public static extern int SpSetLCDBackLight(int brightness);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpIsOnConnect(byte[] ip);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpCallControlPanel(int num);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpQueryConnections();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern bool IsSolviraNK();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpReadVersion();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpPrintInit();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpBTPrintInit();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpStartPrint();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpPrinter(byte[] data);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpEndPrint();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpPrintDeInit();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpGetBthCom();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpSetPrinter(int printer);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern int SpPrintData(byte[] sPrintData, int len);
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpOpenMoney();


		/// <summary>
		/// This method and SpIsWIFILoaded below resolve to the same native export. The EntryPoint
		/// setting lets the internal name differ from the exported one.
		/// </summary>
		[DllImport("spHardWareInterface.dll")]
		public static extern int spIsWIFILoaded();
		
		[DllImport("spHardWareInterface.dll", EntryPoint = "spIsWIFILoaded")]
		internal static extern int SpIsWIFILoaded();
		
		[DllImport("spHardWareInterface.dll")]
		public static extern int SpWifiAutoLoader();

		[DllImport("WifiModule.dll")]
		internal static extern int GetFirstWirelessRssi();
		
		[DllImport("WifiModule.dll")]
		public static extern bool GetFirstWirelessCard(ref byte pCard);
		
		[DllImport("WifiModule.dll")]
		public static extern bool ClearFirstAPInfo();

		[DllImport("coredll.dll")]
		internal static extern int ChangeDisplaySettingsEx(string lpszDeviceName, ref DEVMODE lpDevMode, IntPtr hwnd, int dwflags, IntPtr lParam);

		[DllImport("CEprinter.dll")]
		internal static extern int YkPrintBarcode(int type, string lpszbarcode, int high, int wide, int style);
		
		/// <summary>
		/// The managed name OpenPort maps to the native export YkOpen through EntryPoint.
		/// </summary>
		[DllImport("CEprinter.dll", EntryPoint = "YkOpen")]
		internal static extern int OpenPort(int port);
		
		[DllImport("CEprinter.dll")]
		internal static extern int YkClose();
		[DllImport("CEprinter.dll")]
		internal static extern int YkInit();
		
		[DllImport("CEprinter.dll", EntryPoint = "YkPrintStr")]
		internal static extern int YkPrintStr(string data);

		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpSingleVibrate();
		
		[DllImport("spHardWareInterface.dll")]
		internal static extern void SpBeeper(int mode);
	}
}


namespace ZenbeNia.Device.Print
{
	/// <summary>
	/// The private constructor blocks instantiation, so the class is used only through its static
	/// members.
	/// </summary>
	public class Printer
	{
		private Printer()
		{
		}

		public static int Initilize()
		{
			return PosModule.SpPrintInit();
		}

		/// <summary>
		/// Only PrintDeviceType.Bluetooth selects SpBTPrintInit. Every other value falls through to
		/// the default SpPrintInit.
		/// </summary>
		public static int Initilize(PrintDeviceType devicetype)
		{
			if (devicetype == PrintDeviceType.Bluetooth)
			{
				return PosModule.SpBTPrintInit();
			}
			return Printer.Initilize();
		}

		public static void Deinitilize()
		{
			PosModule.SpPrintDeInit();
		}
		
		public static  void SpSetPrinter(int printer)
		{
			PosModule.SpSetPrinter(printer);
		}

		[System.Obsolete("已经过时，不建议使用")]
		public static int StartPrint()
		{
			return PosModule.SpStartPrint();
		}

		[System.Obsolete("已经过时，不建议使用")]
		public static  void StopPrint()
		{
			PosModule.SpEndPrint();
		}

		[System.Obsolete("已经过时，不建议使用")]
		public static void PrintData(string data)
		{
			// The appended "\0" gives the native side a NUL-terminated byte string in the system's
			// default ANSI code page. A null data becomes just "\0", because string concatenation
			// treats null as empty.
			byte[] array = System.Text.Encoding.Default.GetBytes(data + "\0");
			PosModule.SpPrinter(array);
		}

		/// <summary>
		/// Bundles start, write and stop into one call. The StartPrint return code is discarded,
		/// and the write and stop steps run whatever it returned.
		/// </summary>
		public static void PrintDataString(string data)
		{
			Printer.StartPrint();
			byte[] array = System.Text.Encoding.Default.GetBytes(data + "\0");
			PosModule.SpPrinter(array);
			Printer.StopPrint();
		}

		public static int GetBthPrinterCom()
		{
			return PosModule.SpGetBthCom();
		}

		/// <summary>
		/// Unlike PrintData, this passes the length explicitly and appends no terminator. The
		/// native return code is discarded.
		/// </summary>
		public static void SpPrintData(byte[] sPrintData, int len)
		{
			PosModule.SpPrintData(sPrintData, len);
		}
	}
}
