/*
 * Wraps the TWAIN data source manager so a WinForms window can pick a scanner, push scan settings
 * to it, run a scan and collect each page as a native bitmap handle. Every TWAIN operation goes
 * through one DSM entry point. The opened and enabled flags decide which state changes are still
 * needed, and Finish undoes them in reverse order. Scanning is driven by events: the host window
 * routes its messages into ProcessMessage. On a transfer-ready event, a transfer loop names each
 * image, queues it in bitmapQueue under bitmapQueueLock and notifies the window with custom
 * messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using syvivia;

namespace telteTra
{
    /// <summary>
    /// Holds one application identity and one source identity. It tracks the state chain "manager
    /// open → source open → source enabled" through bDSMOpened, bDSOpened and bDSEnabled, so every
    /// change should go through the TW* helpers to keep those flags in step with the manager.
    /// </summary>
    public class Twain
    {
        #region 外部API集合
        /// <summary>
        /// Each import binds ordinal 1 of twain_32.dll, the single DSM entry function of the TWAIN
        /// manager. The overloads differ only in the type of the last argument, so the marshaller
        /// can pass the matching structure or reference. dg, dat and msg select the operation.
        /// origin is always twAppID; the second argument is IntPtr.Zero for manager-level calls or
        /// twDSID for calls aimed at the opened source.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSMparent(
            [In, Out]   TwIdentity origin,
            IntPtr zeroptr,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            ref IntPtr refptr);

        /// <summary>
        /// Used for OpenDS, CloseDS, UserSelect and GetDefault. The manager writes the chosen or
        /// opened source identity back into idds, which is why it is marshalled in and out.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSMident(
            [In, Out]   TwIdentity origin,
            IntPtr zeroptr,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwIdentity idds);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSMstatus(
            [In, Out]   TwIdentity origin,
            IntPtr zeroptr,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwStatus dsmstat);

        /// <summary>
        /// Enables or disables the source; the TwUserInterface carries the parent window and
        /// whether the source should show its own UI.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSuserif(
            [In, Out]   TwIdentity origin,
            [In, Out]   TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            TwUserInterface guif);

        /// <summary>
        /// evt is passed by reference so the source can write its reply (XferReady, CloseDSReq,
        /// CloseDSOK) into evt.Message for ProcessMessage to inspect.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSevent(
            [In, Out]   TwIdentity origin,
            [In, Out]   TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            ref TwEvent evt);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSstatus(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwStatus dsmstat);

        /// <summary>
        /// Serves both capability Get and Set. On a successful Get, the source fills capa.Handle
        /// with a global memory container that the caller has to lock, read and free.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DScap(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwCapability capa);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSImageInfo(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwImageInfo imginf);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSImageLayout(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwImageLayout imglayout);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSExtImageInfo(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwExtImageInfo extImageInfo);

        /// <summary>
        /// On a native transfer the source returns a handle to the page image through hbitmap. The
        /// transfer loops store that handle in bitmapQueue and never free it in this class.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSixfer(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            ref IntPtr hbitmap);

        /// <summary>
        /// Sent with EndXfer after every transfer attempt; the source updates pxfr.Count with how
        /// many transfers remain, and that count drives the transfer loops.
        /// </summary>
        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSpxfer(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwPendingXfers pxfr);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSmsetup(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwSetupMemXfer setup);

        [DllImport("twain_32.dll", EntryPoint = "#1")]
        private static extern TwRC DSmxfer(
            [In, Out]   TwIdentity origin,
            [In]        TwIdentity dest,
            TwDG dg,
            TwDAT dat,
            TwMSG msg,
            [In, Out]   TwImageMemXfer mxfer);

        /// <summary>
        /// Capability containers come back as global memory handles. GlobalLock gives a readable
        /// pointer, and each reader here pairs it with GlobalUnlock and GlobalFree before setting
        /// cap.Handle to zero.
        /// </summary>
        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalAlloc(int flags, int size);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalLock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern bool GlobalUnlock(IntPtr handle);

        [DllImport("kernel32.dll", ExactSpelling = true)]
        internal static extern IntPtr GlobalFree(IntPtr handle);

        /// <summary>
        /// Same field order and packing as the Win32 MSG structure. ProcessMessage fills it from a
        /// WinForms Message and copies it into the unmanaged buffer evtmsg.EventPtr, because the
        /// source receives a pointer to a native message rather than a managed value.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        internal struct WINMSG
        {
            public IntPtr hwnd;
            public Int32 message;
            public IntPtr wParam;
            public IntPtr lParam;
            public Int32 time;
            public Int32 x;
            public Int32 y;
        }
        #endregion

        #region 窗口消息
        /// <summary>
        /// Window message numbers this class posts or sends to hMainWnd to report scan start,
        /// progress, end and failures. MsgTwainReceiveStart carries nXferMesh in wParam,
        /// MsgISRScanFinish carries 1, and the rest carry zero in both parameters.
        /// </summary>
        private const uint MsgTwainReceiveStart = 0x700C;
        private const uint MsgTwainReceiveEnd = 0x700D;
        private const uint MsgTwainReceiveProgress = 0x700E;
        private const uint MsgHidePicture = 0x7012;
        private const uint MsgISRScanFinish = 0x7013;
        private const uint MsgISRCapbilitiesFail = 0x7017;
        #endregion

        #region 私有变量
        /// <summary>
        /// One logger shared by all instances; capability failures and every transfer step are
        /// written to it.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger(typeof(Twain));

        // 断扫检测标志
        private bool _hasDoNativeTransfer = false;
        /// <summary>
        /// Guards _hasDoNativeTransfer on the "isr" path. A second XferReady that arrives while
        /// that flag is set does not start another transfer loop.
        /// </summary>
        private object _doNativeTransferLock = new object();

        /// <summary>
        /// twAppID identifies this application to the manager, which assigns its Id on OpenDSM.
        /// twDSID identifies the current source and is filled by UserSelect, GetDefault or OpenDS.
        /// </summary>
        private TwIdentity twAppID;
        private TwIdentity twDSID;
        /// <summary>
        /// winmsg and evtmsg are reused for every window message. evtmsg.EventPtr points at one
        /// unmanaged buffer sized for WINMSG that lives as long as the instance.
        /// </summary>
        private Twain.WINMSG winmsg;
        private TwEvent evtmsg;

        private IntPtr hMainWnd = IntPtr.Zero;
        /// <summary>
        /// Scan settings copied in by Initialize and pushed to the source by TWSetCapbilities or
        /// TWSetISRCapbilities. nSide is the number of images per sheet. Its parity selects duplex,
        /// and it is a divisor in the transfer loops and GetImageCount, so it must not be 0.
        /// </summary>
        private int nDPI = 150; // 150
        private int nSide = 2; // 默认双面
        private int nColor = 0; // 0灰度，1彩色，2黑白
        /// <summary>
        /// Sent as the IXferMech capability and posted as wParam with MsgTwainReceiveStart. Nothing
        /// in the class changes it from 0, and both transfer loops request ImageNativeXfer whatever
        /// its value is.
        /// </summary>
        private int nXferMesh = 0; // 传输模式0 kTWSXNative，1 kTWSXFile，2 kTWSXMemory，3 kTWSXMemFile
        private int nBrightness = 0; // 扫描亮度
        private int nContrast = 1000; // 扫描对比度
        private bool nDoubleFeedDetection = true; // 扫描双检
        private bool nIsSingleScanning = false; // 扫描单双面设置
        /// <summary>
        /// Counts the images received in the current batch; it names each file and decides A or B
        /// sides when nSide is even. Acquire, DoNativeTransfer and ResetImageIndex set it back to
        /// 0.
        /// </summary>
        private int nImageIndex = 0; // 扫描图片索引
        private string strScanningTime = string.Empty; // 扫描批次号

        /// <summary>
        /// State flags that each open, close, enable and disable helper checks and updates, so
        /// repeated calls return early and Finish can run from any state.
        /// </summary>
        private bool bDSMOpened = false; // TWAIN已打开
        private bool bDSOpened = false; // Scanner已打开
        private bool bDSEnabled = false; // Scanner初始化

        /// <summary>
        /// strFileTag and strScanningTime form the prefix of every saved file name. strScannerName
        /// is copied from the opened source identity; it selects the vendor capability branch and
        /// the "isr" path.
        /// </summary>
        private string strFileTag = string.Empty; // hub
        private string strImageFolder = string.Empty; // 图像保存目录
        private string strScannerName = string.Empty; // 扫描仪名称
        private string strScannerSN = string.Empty; // 扫描仪序列号

        /// <summary>
        /// Sent unchanged as the BOOL value of the Indicators capability, so 0 goes out as false.
        /// </summary>
        private int showScanningIndicator = 0; // 控制页数扫描仪状态显示0开启，1关闭

        /// <summary>
        /// The transfer loops fill this queue with one BitmapData per received image while holding
        /// bitmapQueueLock; any other code that touches the queue has to take the same lock.
        /// </summary>
        public object bitmapQueueLock = new object();
        public Queue<BitmapData> bitmapQueue = new Queue<BitmapData>();
        #endregion

        #region 构造函数/析构函数
        /// <summary>
        /// Fills the application identity once, with Id zero so the manager can assign one.
        /// evtmsg.EventPtr is allocated here and freed only in the finalizer.
        /// </summary>
        public Twain()
        {
            twAppID = new TwIdentity();
            twAppID.Id = IntPtr.Zero;
            twAppID.Version.MajorNum = 2;
            twAppID.Version.MinorNum = 1;
            twAppID.Version.Language = 13;
            twAppID.Version.Country = 1;
            twAppID.Version.Info = "Hack 1";
            twAppID.ProtocolMajor = 1;
            twAppID.ProtocolMinor = 9;
            twAppID.SupportedGroups = 3;
            twAppID.Manufacturer = "DemoSoft";
            twAppID.ProductFamily = "Freeware";
            twAppID.ProductName = "Hack";

            twDSID = new TwIdentity();
            twDSID.Id = IntPtr.Zero;

            winmsg = new Twain.WINMSG();
            evtmsg = new TwEvent();
            evtmsg.EventPtr = Marshal.AllocHGlobal(Marshal.SizeOf(winmsg));
        }

        /// <summary>
        /// Frees the message buffer, then closes the source and the manager through Finish. Finish
        /// does not use EventPtr, so freeing it first does not affect the close sequence.
        /// </summary>
        ~Twain()
        {
            // 释放非托管资源
            Marshal.FreeHGlobal(evtmsg.EventPtr);

            Finish();
        }
        #endregion

        #region DSM方法
        // 开启DSM
        private bool TWOpenDSM()
        {
            // Returns at once when the manager is already open. hMainWnd is passed as the
            // manager's parent window. Initialize sets it first; Setup and GetScannerSettings use
            // whatever handle was stored last.
            TwRC rc = TwRC.Failure;
            if (bDSMOpened == true)
            {
                return true;
            }
            rc = DSMparent(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Parent, TwMSG.OpenDSM, ref hMainWnd);
            if (rc == TwRC.Success)
            {
                bDSMOpened = true;
            }
            else
            {
                bDSMOpened = false;
            }
            return (rc == TwRC.Success);
        }

        // 关闭DSM
        private bool TWCloseDSM()
        {
            // Closing the manager is refused while a source is still open: rc stays Failure, false
            // is returned and bDSMOpened stays set. On success twAppID.Id is cleared so the next
            // OpenDSM obtains a fresh Id.
            TwRC rc = TwRC.Failure;
            if (bDSMOpened == false)
            {
                return true;
            }
            if (bDSMOpened == true && bDSOpened == false)
            {
                rc = DSMparent(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Parent, TwMSG.CloseDSM, ref hMainWnd);
                if (rc == TwRC.Success)
                {
                    bDSMOpened = false;
                    twAppID.Id = IntPtr.Zero;
                }
            }
            return (rc == TwRC.Success);
        }

        // 开启DS
        private bool TWOpenDS()
        {
            // Opens the source described by twDSID, as filled by TWSelectDS or GetDefault. On
            // success it records the product name and then reads the serial number. That query
            // needs an open source, so it has to stay after OpenDS succeeds.
            TwRC rc = TwRC.Failure;
            if (bDSOpened == true)
            {
                return true;
            }
            if (bDSMOpened == true && bDSOpened == false)
            {
                rc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.OpenDS, twDSID);
                if (rc == TwRC.Success)
                {
                    strScannerName = twDSID.ProductName;
                    strScannerSN = TWGetSerialNumber();
                    bDSOpened = true;
                }
            }
            return (rc == TwRC.Success);
        }

        // 关闭DS
        private bool TWCloseDS()
        {
            // A source that is still enabled is not closed: false is returned and bDSOpened stays
            // true, which in turn blocks TWCloseDSM. On success the identity's Id and product name
            // are cleared, but strScannerName keeps the last name.
            TwRC rc = TwRC.Failure;
            if (bDSOpened == false)
            {
                return true;
            }
            if (bDSEnabled == false && bDSOpened == true)
            {
                rc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.CloseDS, twDSID);
                if (rc == TwRC.Success)
                {
                    bDSOpened = false;
                    twDSID.Id = IntPtr.Zero;
                    twDSID.ProductName = string.Empty;
                }
            }
            return (rc == TwRC.Success);
        }

        // 禁用DS
        private bool TWDisableDS()
        {
            // Returns true when nothing is enabled; otherwise it passes the same parent window
            // that EnableDS used and clears bDSEnabled only on success.
            TwRC rc = TwRC.Failure;
            TwUserInterface guif = new TwUserInterface();
            if (bDSEnabled == false)
            {
                return true;
            }
            if (bDSEnabled == true)
            {
                guif.ParentHand = hMainWnd;
                guif.ShowUI = Convert.ToInt16(-1);
                rc = DSuserif(twAppID, twDSID, TwDG.Control, TwDAT.UserInterface, TwMSG.DisableDS, guif);
                if (rc == TwRC.Success)
                {
                    bDSEnabled = false;
                }
            }
            return (rc == TwRC.Success);
        }

        // 取得扫描源
        private bool TWSelectDS()
        {
            // Shows the manager's source selection dialog and writes the chosen identity into
            // twDSID; cancelling the dialog gives a non-success code and therefore false.
            TwRC rc = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.UserSelect, twDSID);
            return (rc == TwRC.Success);
        }

        // 启动DS
        private bool TWEnableDS(short bShowUI)
        {
            // Opens the manager and the source as needed. If the source is already enabled, it
            // disables it first, so EnableDS with the requested bShowUI always starts from the
            // disabled state. ModalUI is 0. Any failed step returns false without undoing the
            // steps before it.
            TwRC rc = TwRC.Failure;
            TwUserInterface guif = new TwUserInterface();

            if (bDSMOpened == false)
            {
                if (!TWOpenDSM())
                {
                    return false;
                }
            }

            if (bDSOpened == false)
            {
                if (!TWOpenDS())
                {
                    return false;
                }
            }

            if (bDSEnabled == true)
            {
                if (!TWDisableDS())
                {
                    return false;
                }
            }
            guif.ParentHand = hMainWnd;
            guif.ModalUI = Convert.ToInt16(0);
            guif.ShowUI = bShowUI;
            rc = DSuserif(twAppID, twDSID, TwDG.Control, TwDAT.UserInterface, TwMSG.EnableDS, guif);
            if (rc == TwRC.Success)
            {
                bDSEnabled = true;
            }
            else
            {
                bDSEnabled = false;
            }
            return (rc == TwRC.Success);
        }

        // 启动DS 仅扫描界面
        private bool TWEnableDSUIOnly()
        {
            // Same sequence as TWEnableDS, but it sends EnableDSUIOnly with ShowUI fixed at 1, so
            // the source shows its settings dialog instead of starting a scan.
            TwRC rc = TwRC.Failure;
            TwUserInterface guif = new TwUserInterface();

            if (!bDSMOpened)
            {
                if (!TWOpenDSM())
                {
                    return false;
                }
            }

            if (!bDSOpened)
            {
                if (!TWOpenDS())
                {
                    return false;
                }
            }

            if (bDSEnabled)
            {
                if (!TWDisableDS())
                {
                    return false;
                }
            }
            guif.ParentHand = hMainWnd;
            guif.ModalUI = Convert.ToInt16(0);
            guif.ShowUI = 1;
            rc = DSuserif(twAppID, twDSID, TwDG.Control, TwDAT.UserInterface, TwMSG.EnableDSUIOnly, guif);
            if (rc == TwRC.Success)
            {
                bDSEnabled = true;
            }
            else
            {
                bDSEnabled = false;
            }
            return (rc == TwRC.Success);
        }

        // 获取扫描仪的序列号
        private string TWGetSerialNumber()
        {
            // Queries the serial number capability and reads a one-value container: the item type
            // at offset 0, then the string from offset 2. Any exception gives an empty string.
            string serial = string.Empty;
            try
            {
                TwCapability cap = new TwCapability(TwCap.SerialNumber);
                TwRC rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap);

                if (rc == TwRC.Success)
                {
                    IntPtr ptr = GlobalLock(cap.Handle);//获取byte[] 

                    short itemType = Marshal.ReadInt16(ptr, 0);
                    Int32 length = 0;
                    // The item type sets the maximum number of bytes to read, and an unrecognised
                    // type falls back to 32. For example, STR64 allows up to 64 bytes starting at
                    // offset 2.
                    switch (itemType)
                    {
                        case (short)TwType.STR32:
                            length = 32;
                            break;
                        case (short)TwType.STR64:
                            length = 64;
                            break;
                        case (short)TwType.STR128:
                            length = 128;
                            break;
                        case (short)TwType.STR255:
                            length = 255;
                            break;
                        case (short)TwType.UNI512:
                            length = 512;
                            break;
                        case (short)TwType.STR1024:
                            length = 1024;
                            break;
                        default:
                            length = 32;
                            break;
                    }

                    List<byte> buffers = new List<byte>();
                    for (int i = 0; i < length; i++)
                    {
                        // Reading stops at the first zero byte, so "SN123" followed by a
                        // terminator yields five bytes whatever the declared length.
                        byte value = Marshal.ReadByte(ptr, i + 2);
                        if (value == 0)
                        {
                            break;
                        }
                        buffers.Add(value);
                    }

                    // The container is released on the success path, and cap.Handle is zeroed so
                    // it is not treated as a live handle afterwards.
                    GlobalUnlock(cap.Handle);
                    GlobalFree(cap.Handle);
                    cap.Handle = IntPtr.Zero;

                    byte[] sns = buffers.ToArray();
                    // Any byte above 127 decodes to '?' under ASCII.
                    serial = Encoding.ASCII.GetString(sns);
                }
            }
            catch
            {
                serial = string.Empty;
            }
            return serial;
        }
        #endregion

        #region 扫描仪设置
        /// <summary>
        /// 获取扫描仪当前设置
        /// </summary>
        /// <param name="dpi"></param>
        /// <param name="side"></param>
        /// <param name="color"></param>
        /// <param name="brightness"></param>
        /// <param name="contrast"></param>
        /// <returns></returns>
        public bool GetScannerSettings(ref int dpi, ref int side, ref int color, ref int brightness, ref int contrast)
        {
            // Finish first ends any previous session; then the manager and the source are reopened
            // and left open on return. False comes back only if one of the two opens fails; every
            // later path returns true.
            Finish();
            if (!TWOpenDSM())
            {
                return false;
            }
            if (!TWOpenDS())
            {
                return false;
            }
            // 扫描分辨率
            TwCapability cap_res = new TwCapability(TwCap.XResolution);
            TwRC rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_res);
            // dpi keeps the value passed in unless the source returns an enumeration container (4).
            if (rc == TwRC.Success)
            {
                IntPtr pbuffer = GlobalLock(cap_res.Handle);

                short capType = cap_res.ConType;
                if (capType == 4)
                {
                    // Enumeration layout: item type at offset 0, item count at offset 2, current
                    // index at offset 6, and the items from offset 14, four bytes each for FIX32.
                    short itemType = Marshal.ReadInt16(pbuffer, 0);
                    Int32 numItems = Marshal.ReadInt32(pbuffer, 2);
                    Int32 currItem = Marshal.ReadInt32(pbuffer, 6);
                    Int32 itemSize = Marshal.ReadInt32(pbuffer, 10);

                    List<int> resolutions = new List<int>();

                    for (int i = 0; i < numItems; i++)
                    {
                        // Each FIX32 is read as one Int32, with the whole part in the low 16 bits.
                        // For a whole-number resolution such as 300.0 the fraction word is 0, so
                        // the read gives 300.
                        var res = Marshal.ReadInt32(pbuffer, 14 + i * 4);
                        resolutions.Add(res);
                    }
                    // currItem is used directly as a list index; a value outside 0..numItems-1
                    // throws ArgumentOutOfRangeException, which this method does not catch.
                    dpi = resolutions[currItem];
                }

                GlobalUnlock(cap_res.Handle);
                GlobalFree(cap_res.Handle);
                cap_res.Handle = IntPtr.Zero;
            }

            // 双面扫描
            TwCapability cap_duplex = new TwCapability(TwCap.DuplexEnabled);
            TwRC rc2 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_duplex);
            if (rc2 == TwRC.Success)
            {
                IntPtr pbuffer2 = GlobalLock(cap_duplex.Handle);

                short capType2 = cap_duplex.ConType;
                // A one-value BOOL has its value byte right after the two-byte item type. 1 means
                // duplex and maps to 2 images per sheet; any other value, or a failed Get, gives
                // 1.
                short itemType2 = Marshal.ReadInt16(pbuffer2, 0);
                byte val = Marshal.ReadByte(pbuffer2, 2);
                side = val == 1 ? 2 : 1; // 0单面1双面
                GlobalUnlock(cap_duplex.Handle);
                GlobalFree(cap_duplex.Handle);
                cap_duplex.Handle = IntPtr.Zero;
            }
            else
            {
                side = 1;
            }

            // 扫描仪颜色
            TwCapability cap_bit = new TwCapability(TwCap.IPixelType);
            TwRC rc3 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_bit);
            IntPtr pbuffer3 = GlobalLock(cap_bit.Handle);

            short capType3 = cap_bit.ConType;
            // The pixel type is read as an enumeration whose items are two bytes each, starting at
            // offset 14.
            short itemType3 = Marshal.ReadInt16(pbuffer3, 0);
            Int32 numItems3 = Marshal.ReadInt32(pbuffer3, 2);
            Int32 currItem3 = Marshal.ReadInt32(pbuffer3, 6);
            Int32 itemSize3 = Marshal.ReadInt32(pbuffer3, 10);

            List<int> pixelTypes = new List<int>();

            for (int i = 0; i < numItems3; i++)
            {
                var res = Marshal.ReadInt16(pbuffer3, 14 + i * 2);
                pixelTypes.Add(res);
            }
            // Pixel type codes are shifted down by one into this class's colour codes: 1 (gray)
            // becomes 0, 2 (RGB) becomes 1, and 0 (black and white) becomes -1, which the next
            // line turns into 2. TWSetCapbilities applies the inverse, (nColor + 1) % 3.
            color = pixelTypes[currItem3] - 1; // 0灰度1彩色2黑白
            if (color < 0) color = 2;

            GlobalUnlock(cap_bit.Handle);
            GlobalFree(cap_bit.Handle);
            cap_bit.Handle = IntPtr.Zero;

            // 扫描仪亮度
            var minBright = -1000;
            // For enumerations the current index is rescaled into this fixed -1000..1000 range
            // rather than read as a value, so the result depends on how many steps the source
            // lists.
            var maxBright = 1000;
            TwCapability cap_bright = new TwCapability(TwCap.Brightness);
            TwRC rc4 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_bright);
            IntPtr pbuffer4 = GlobalLock(cap_bright.Handle);

            short capType4 = cap_bright.ConType;
            short itemType4 = Marshal.ReadInt16(pbuffer4, 0);
            Int32 numItems4 = Marshal.ReadInt32(pbuffer4, 2);
            Int32 currItem4 = Marshal.ReadInt32(pbuffer4, 6);
            Int32 itemSize4 = Marshal.ReadInt32(pbuffer4, 10);
            // This maps the current enumeration index linearly onto -1000..1000. For example, with
            // 21 items and current index 10: 10 * 2000 / 20 - 1000 = 0. The formula needs at least
            // two items to divide by a non-zero count. A one-value container (5) holds the FIX32
            // value at offset 2, a range (6) its current value at offset 18.
            var val4 = capType4 == 5 ? ReadFix32(pbuffer4, 2)
                : capType4 == 6 ? ReadFix32(pbuffer4, 18)
                : numItems4 < 2 ? ReadFix32(pbuffer4, 14 + currItem4 * 4)
                : 1.0 * currItem4 * (maxBright - minBright) / (numItems4 - 1) + minBright;
            // Math.Round uses banker's rounding by default, so 12.5 becomes 12 and 13.5 becomes
            // 14.
            brightness = (int)Math.Round(val4, 0);

            GlobalUnlock(cap_bright.Handle);
            GlobalFree(cap_bright.Handle);
            cap_bright.Handle = IntPtr.Zero;

            // 扫描仪对比度
            var minContrast = -1000;
            var maxContrast = 1000;
            TwCapability cap_contrast = new TwCapability(TwCap.Contrast);
            TwRC rc5 = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_contrast);
            IntPtr pbuffer5 = GlobalLock(cap_contrast.Handle);

            short capType5 = cap_contrast.ConType;
            short itemType5 = Marshal.ReadInt16(pbuffer5, 0);
            Int32 numItems5 = Marshal.ReadInt32(pbuffer5, 2);
            Int32 currItem5 = Marshal.ReadInt32(pbuffer5, 6);
            Int32 itemSize5 = Marshal.ReadInt32(pbuffer5, 10);
            // Same decoding as brightness. With 5 items and current index 4: 4 * 2000 / 4 - 1000 =
            // 1000, the top of the range.
            var val5 = capType5 == 5 ? ReadFix32(pbuffer5, 2)
                : capType5 == 6 ? ReadFix32(pbuffer5, 18)
                : numItems5 < 2 ? ReadFix32(pbuffer5, 14 + currItem5 * 4)
                : 1.0 * currItem5 * (maxContrast - minContrast) / (numItems5 - 1) + minContrast;
            contrast = (int)Math.Round(val5, 0);

            GlobalUnlock(cap_contrast.Handle);
            GlobalFree(cap_contrast.Handle);
            cap_contrast.Handle = IntPtr.Zero;

            return true;
        }

        // Reads a FIX32 value (signed whole part, unsigned fraction) at the given offset.
        private static double ReadFix32(IntPtr p, int offset)
        {
            // The whole part is a signed 16-bit value at offset, and the fraction is an unsigned
            // 16-bit count of 1/65536 at offset + 2. Example: whole -2 with fraction 0x8000 gives
            // -2 + 0.5 = -1.5.
            return Marshal.ReadInt16(p, offset) + (ushort)Marshal.ReadInt16(p, offset + 2) / 65536.0;
        }

        // 设置扫描仪功能
        private void TWSetCapbilities()
        {
            // Pushes the settings stored by Initialize to the opened source. First, a branch
            // picked by case-insensitive substring match on strScannerName sets vendor
            // capabilities; then the common capabilities are set for every source. A failed step
            // is only recorded and the remaining steps still run; both lists are logged at the
            // end.
            List<string> ok_s = new List<string>();
            List<string> err_s = new List<string>();
            TwRC rc = TwRC.Failure;
            TwCapability cap;
            TwRC rc_cap = TwRC.Failure;
            TwCapability cap_cap;
            // The double-feed setting as the 0/1 value that the first two name-matched branches
            // send in BOOL capabilities.
            int v44 = nDoubleFeedDetection ? 1 : 0;
            if (!string.IsNullOrEmpty(strScannerName))
            {
                // Each vendor capability is probed with Get before any Set. A failed Get is added
                // to err_s and a failed Set to ok_s, so err_s lists capabilities the source did
                // not report and ok_s lists those it rejected.
                if (strScannerName.IndexOf("Canon", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // 使用扫描设置功能之前需要用DSM_Entry函数之DG_CONTROL/DAT_CAPABILITY/MSG_GET和MSG_SET加扫描设置功能号(如 CAP_AUTOSCAN) 以获取设置信息
                    // 因扫描仪自身型号不同,驱动程序无法准确判断哪些功能可以使用(哪些功能的信息可以获取),所以使用之前需要去获取功能信息,
                    // cap_cap.Container== NULL && cap_cap.ConType == 0表示对此项无操作权限, 否则表示有操作权限	
                    cap_cap = new TwCapability(TwCap.CanonDiscardBlankPage);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 空页删除
                        cap = new TwCapability(TwCap.CanonDiscardBlankPage, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.CanonDiscardBlankPage.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonDiscardBlankPage.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonLengthDetect);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 长度检测
                        cap = new TwCapability(TwCap.CanonLengthDetect, v44, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add($"{TwCap.CanonLengthDetect.ToString()}:{rc.ToString()}:{v44}");
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonLengthDetect.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonUltraSonicDetect);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 双张检测
                        cap = new TwCapability(TwCap.CanonUltraSonicDetect, v44, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add($"{TwCap.CanonUltraSonicDetect.ToString()}:{rc.ToString()}:{v44}");
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonUltraSonicDetect.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonAutoOrietation);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动转向
                        cap = new TwCapability(TwCap.CanonAutoOrietation, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.CanonAutoOrietation.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonAutoOrietation.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonRemovePunch);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 消钉孔
                        cap = new TwCapability(TwCap.CanonRemovePunch, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.CanonRemovePunch.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonRemovePunch.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonRemoveBlackFrame);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        //  去黑边
                        cap = new TwCapability(TwCap.CanonRemoveBlackFrame, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.CanonRemoveBlackFrame.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonRemoveBlackFrame.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonBackpageRotate180);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 反面旋转
                        cap = new TwCapability(TwCap.CanonBackpageRotate180, 1, TwType.UINT16);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.CanonBackpageRotate180.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonBackpageRotate180.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.CanonAutoTurnPage);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动换页
                        cap = new TwCapability(TwCap.CanonAutoTurnPage, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.CanonAutoTurnPage.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.CanonAutoTurnPage.ToString() + ":" + rc_cap.ToString());
                    }
                }
                else if (strScannerName.IndexOf("Panasonic", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Second name match, with the same probe-then-set pattern; the blank-page
                    // capability is sent as INT32 -2 and the feed action as UINT16 2.
                    cap_cap = new TwCapability(TwCap.PanosonicDiscardBlankPage);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 空页删除
                        cap = new TwCapability(TwCap.PanosonicDiscardBlankPage, -2, TwType.INT32);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.PanosonicDiscardBlankPage.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.PanosonicDiscardBlankPage.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.PanosonicDoubleFeedDetect);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 双张检测
                        cap = new TwCapability(TwCap.PanosonicDoubleFeedDetect, v44, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add($"{TwCap.PanosonicDoubleFeedDetect.ToString()}:{rc.ToString()}:{v44}");
                    }
                    else
                    {
                        err_s.Add(TwCap.PanosonicDoubleFeedDetect.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.PanosonicDoubleFeedAction);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 双张检测动作
                        cap = new TwCapability(TwCap.PanosonicDoubleFeedAction, 2, TwType.UINT16);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add($"{TwCap.PanosonicDoubleFeedAction.ToString()}:{rc.ToString()}:{v44}");
                    }
                    else
                    {
                        err_s.Add(TwCap.PanosonicDoubleFeedAction.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.PanosonicAutoOrietation);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动转向
                        cap = new TwCapability(TwCap.PanosonicAutoOrietation, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.PanosonicAutoOrietation.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.PanosonicAutoOrietation.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.PanosonicAutoFitPage);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动纸张
                        cap = new TwCapability(TwCap.PanosonicAutoFitPage, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.PanosonicAutoFitPage.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.PanosonicAutoFitPage.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.PanosonicRemovePunch);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 消钉孔
                        cap = new TwCapability(TwCap.PanosonicRemovePunch, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.PanosonicRemovePunch.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.PanosonicRemovePunch.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.AutoBorderDetect);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动去黑边
                        cap = new TwCapability(TwCap.AutoBorderDetect, 1, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.AutoBorderDetect.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.AutoBorderDetect.ToString() + ":" + rc_cap.ToString());
                    }
                }
                else if (strScannerName.IndexOf("HUAGOSCAN", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // Third name match. Its double-feed capability is a UINT16, so the inverted dv
                    // is sent instead of v44.
                    cap_cap = new TwCapability(TwCap.HuaGaoRemoveBlackFrame);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动去黑边
                        cap = new TwCapability(TwCap.HuaGaoRemoveBlackFrame, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.HuaGaoRemoveBlackFrame.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.HuaGaoRemoveBlackFrame.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.HuaGaoRemovePunch);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 消钉孔
                        cap = new TwCapability(TwCap.HuaGaoRemovePunch, 0, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.HuaGaoRemovePunch.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.HuaGaoRemovePunch.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.HuaGaoUltraSonicDetect);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 双张检测
                        int dv = nDoubleFeedDetection ? 0 : 1; // 0使用，1不使用
                        cap = new TwCapability(TwCap.HuaGaoUltraSonicDetect, dv, TwType.UINT16);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add($"{TwCap.HuaGaoUltraSonicDetect.ToString()}:{rc.ToString()}:{dv}");
                    }
                    else
                    {
                        err_s.Add(TwCap.HuaGaoUltraSonicDetect.ToString() + ":" + rc_cap.ToString());
                    }

                    cap_cap = new TwCapability(TwCap.AutoDeskew);
                    rc_cap = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap_cap);
                    if (rc_cap == TwRC.Success)
                    {
                        // 自动纠偏
                        cap = new TwCapability(TwCap.AutoDeskew, 1, TwType.BOOL);
                        rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
                        if (rc != TwRC.Success)
                            ok_s.Add(TwCap.AutoDeskew.ToString() + ":" + rc.ToString());
                    }
                    else
                    {
                        err_s.Add(TwCap.AutoDeskew.ToString() + ":" + rc_cap.ToString());
                    }
                }
                else if (strScannerName.IndexOf("PaperStream", StringComparison.OrdinalIgnoreCase) >= 0 || strScannerName.IndexOf("Fujitsu", StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    // 暂时没有发现可用的功能
                }
            }

            // 传输数量 一组图片算一次传输 XferCount
            cap = new TwCapability(TwCap.XferCount, (nIsSingleScanning ? nSide : -1), TwType.INT16);
            // An XferCount of -1 asks the source for every available sheet. In single-scan mode
            // nSide images are requested, which is one sheet: 2 images for duplex, 1 for simplex.
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.XferCount.ToString() + ":" + rc.ToString());

            // 图像类型 IPixelType
            cap = new TwCapability(TwCap.IPixelType, (nColor + 1) % 3, TwType.UINT16);
            // Colour code to pixel type: 0 → 1 (gray), 1 → 2 (RGB), 2 → 0 (black and white).
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.IPixelType.ToString() + ":" + rc.ToString());

            // 图片位深 像素位数 IBitDepth
            cap = new TwCapability(TwCap.IBitDepth, (nColor == 0 ? 8 : (nColor == 1 ? 24 : 1)), TwType.UINT16);
            // Bit depth follows the pixel type: 8 for gray, 24 for RGB, and 1 for any other colour
            // code.
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.IBitDepth.ToString() + ":" + rc.ToString());

            // 支持的测量系统的单位 IUnits
            cap = new TwCapability(TwCap.IUnits, 0, TwType.UINT16);
            // Unit 0 is inches in TWAIN, so the resolutions below are dots per inch; it is set
            // before XResolution and YResolution, which are interpreted in the current unit.
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.IUnits.ToString() + ":" + rc.ToString());

            // X轴分辨率 XResolution
            cap = new TwCapability(TwCap.XResolution, nDPI, TwType.FIX32);
            // nDPI goes out as a whole-number FIX32, and the same value is sent for both axes.
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.XResolution.ToString() + ":" + rc.ToString());

            // Y轴分辨率 YResolution
            cap = new TwCapability(TwCap.YResolution, nDPI, TwType.FIX32);
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.YResolution.ToString() + ":" + rc.ToString());

            // 单双面：0单面，1双面
            var duplexEnabled = 1;
            // The parity of nSide decides duplex: 1 gives 0 (simplex) and 2 gives 1 (duplex).
            if (nSide % 2 != 0)
            {
                duplexEnabled = 0;
            }
            cap = new TwCapability(TwCap.DuplexEnabled, duplexEnabled, TwType.BOOL);
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.DuplexEnabled.ToString() + ":" + rc.ToString());

            // 亮度
            cap = new TwCapability(TwCap.Brightness, nBrightness, TwType.FIX32);
            // Brightness and contrast go out as whole-number FIX32 values; GetScannerSettings maps
            // enumerations back onto -1000..1000, and Initialize defaults contrast to 1000.
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.Brightness.ToString() + ":" + rc.ToString());

            // 对比度
            cap = new TwCapability(TwCap.Contrast, nContrast, TwType.FIX32);
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.Contrast.ToString() + ":" + rc.ToString());

            // 扫描控制状态显示开关，不同的扫描仪好像表示不一样
            cap = new TwCapability(TwCap.Indicators, showScanningIndicator, TwType.BOOL);
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.Indicators.ToString() + ":" + rc.ToString());

            // 扫描设备支持的图像传输方式 IXferMech
            cap = new TwCapability(TwCap.IXferMech, nXferMesh, TwType.UINT16);
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.IXferMech.ToString() + ":" + rc.ToString());

            // 送纸器状态 FeedEnabled
            cap = new TwCapability(TwCap.FeedEnabled, 1, TwType.BOOL);
            // The feeder and automatic feeding are switched on for every source after the duplex
            // setting.
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.FeedEnabled.ToString() + ":" + rc.ToString());

            // 自动进纸
            cap = new TwCapability(TwCap.AutoFeed, 1, TwType.BOOL);
            rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Set, cap);
            if (rc != TwRC.Success)
                ok_s.Add(TwCap.AutoFeed.ToString() + ":" + rc.ToString());

            // One log line per list, each a comma-joined set of "capability:returnCode" entries,
            // with the sent value appended for the double-feed ones; nothing is returned to the
            // caller.
            if (ok_s.Count > 0)
            {
                var msg = string.Join(",", ok_s.ToArray());
                logger.Info($"\t扫描设置@This:{hMainWnd.ToString("x8")}@Name:{strScannerName}@SN:{strScannerSN}@Capabilities:{msg}");
            }

            if (err_s.Count > 0)
            {
                var msg = string.Join(",", err_s.ToArray());
                logger.Info($"\t扫描设置@This:{hMainWnd.ToString("x8")}@Name:{strScannerName}@SN:{strScannerSN}@Customers:{msg}");
            }
        }

        /// <summary>
        /// 初始化扫描仪
        /// </summary>
        /// <returns></returns>
        public bool Initialize(IntPtr thishandle, string imageFolder, string fileTag, string stDateTime,
            int dpi, int side, int color, bool doubleFeedDetection, int brightness = 0, int contrast = 1000, bool isSingleScanning = false)
        {
            // Stores the window handle, settings and file-naming data, resets the image index,
            // then opens the manager and the source. For an "isr" source the settings go through
            // TWSetISRCapbilities before OpenDS; for any other source TWSetCapbilities runs after
            // it. Returns false when either open fails.
            Finish();

            hMainWnd = thishandle;
            nDPI = dpi;
            nSide = side;
            nColor = color;
            nBrightness = brightness;
            nContrast = contrast;
            nDoubleFeedDetection = doubleFeedDetection;
            nIsSingleScanning = isSingleScanning;

            strImageFolder = imageFolder;

            strFileTag = fileTag;
            strScanningTime = stDateTime;

            nImageIndex = 0;

            if (!TWOpenDSM())
            {
                return false;
            }

            // IsISRScanner reads strScannerName, which Finish leaves in place, so here it reflects
            // the source opened in an earlier session. On the very first call the name is still
            // empty and the test is false.
            if (IsISRScanner)
            {
                TWSetISRCapbilities();
            }

            if (!TWOpenDS())
            {
                return false;
            }

            if (!IsISRScanner)
            {
                TWSetCapbilities();
            }

            return true;
        }

        /// <summary>
        /// Fetches the manager's default source identity into twDSID without opening it, then
        /// passes the stored settings to ISRSetting. It returns quietly if GetDefault fails, and
        /// posts MsgISRCapbilitiesFail to the window when the settings call reports failure.
        /// </summary>
        private void TWSetISRCapbilities()
        {
            // 打开DS
            var rc_open = DSMident(twAppID, IntPtr.Zero, TwDG.Control, TwDAT.Identity, TwMSG.GetDefault, twDSID);
            if (rc_open != TwRC.Success)
                return;

            var success = false;
            var msg = string.Empty;
            // Arguments as computed here: side as nSide % 2 (2 → 0, 1 → 1), colour 2 for nColor 1
            // and 1 for anything else, and the single-scan flag as 0 or 1.
            success = ISRSetting.Instance.SetCapbilities(nDPI, nSide % 2, nColor == 1 ? 2 : 1, nIsSingleScanning ? 1 : 0, out msg);
            if (success)
            {
                logger.Info($"\t五岳鑫扫描仪设置@{twDSID.ProductName}@dpi:{nDPI},side:{nSide},color:{nColor},single:{nIsSingleScanning}@msg:{msg}");
            }
            else
            {
                WinAPI.PostMessage(hMainWnd, MsgISRCapbilitiesFail, IntPtr.Zero, IntPtr.Zero);
                logger.Error($"\t五岳鑫扫描仪设置@{twDSID.ProductName}@dpi:{nDPI},side:{nSide},color:{nColor},single:{nIsSingleScanning}@msg:{msg}");
            }
        }

        /// <summary>
        /// Takes the same settings as the other overload, but lets the user choose a source through
        /// the manager dialog and always applies TWSetCapbilities. It leaves nImageIndex, the image
        /// folder, the file tag and the batch time unchanged.
        /// </summary>
        public bool Initialize(IntPtr thishandle, int dpi, int side, int color, bool doubleFeedDetection, int brightness = 0, int contrast = 1000, bool isSingleScanning = false)
        {
            Finish();

            hMainWnd = thishandle;
            nDPI = dpi;
            nSide = side;
            nColor = color;
            nBrightness = brightness;
            nContrast = contrast;
            nDoubleFeedDetection = doubleFeedDetection;
            nIsSingleScanning = isSingleScanning;

            if (!TWOpenDSM())
            {
                return false;
            }
            // 使用SELECTDS 让用户选择要使用的Source
            if (!TWSelectDS())
            {
                return false;
            }
            if (!TWOpenDS())
            {
                return false;
            }
            TWSetCapbilities();
            return true;
        }
        #endregion

        #region 相应TWAIN消息
        /// <summary>
        /// 相应TWAIN消息
        /// </summary>
        /// <param name="m"></param>
        /// <returns></returns>
        public bool ProcessMessage(ref Message m)
        {
            // Meant to receive each window message while a source is open. It returns true when
            // the source claimed the message (DSEvent), in which case the host window should not
            // handle it further. Without an open manager and source it does nothing and returns
            // false.
            TwRC rc = TwRC.Failure;
            if (bDSMOpened && bDSOpened)
            {
                winmsg.hwnd = m.HWnd;
                winmsg.message = m.Msg;
                winmsg.wParam = m.WParam;
                winmsg.lParam = m.LParam;
                // false tells StructureToPtr not to free old contents first; the buffer holds only
                // plain values.
                Marshal.StructureToPtr(winmsg, evtmsg.EventPtr, false);
                // Cleared so a reply left from the previous call is not acted on when the source
                // writes nothing back.
                evtmsg.Message = 0;

                rc = DSevent(twAppID, twDSID, TwDG.Control, TwDAT.Event, TwMSG.ProcessEvent, ref evtmsg);

                switch (evtmsg.Message)
                {
                    // XferReady: the window is told a transfer is starting, then the loop drains
                    // all pending images on this thread. Any exception leads to
                    // MsgTwainReceiveEnd, so the window still receives the end message.
                    case (Int16)TwMSG.XferReady:
                        try
                        {
                            WinAPI.PostMessage(hMainWnd, MsgTwainReceiveStart, (IntPtr)nXferMesh, IntPtr.Zero);

                            if (IsISRScanner)
                            {
                                // The flag stays true for the whole DoNativeTransferForISR call
                                // and is part of that loop's exit condition; it is cleared here
                                // after the call or in the CloseDSReq branch.
                                lock (_doNativeTransferLock)
                                {
                                    if (!_hasDoNativeTransfer)
                                    {
                                        _hasDoNativeTransfer = true;
                                        DoNativeTransferForISR();
                                        _hasDoNativeTransfer = false;
                                    }
                                }
                            }
                            else
                            {
                                DoNativeTransfer();
                            }
                        }
                        catch (Exception ex)
                        {
                            WinAPI.PostMessage(hMainWnd, MsgTwainReceiveEnd, IntPtr.Zero, IntPtr.Zero);
                            logger.Error($"扫描图像@ProcessMessage@{ex.Message}");
                        }
                        break;
                    // CloseDSReq: the source asks to be closed, so the session is torn down
                    // through Finish. For "isr" sources the window is also told synchronously that
                    // the scan finished, and the guard flag is cleared.
                    case (Int16)TwMSG.CloseDSReq:
                        Finish();

                        if (IsISRScanner)
                        {
                            WinAPI.SendMessage(hMainWnd, MsgISRScanFinish, (IntPtr)1, IntPtr.Zero);
                            _hasDoNativeTransfer = false;
                        }
                        break;
                    // CloseDSOK, as sent after the UI-only mode started by Setup: the session is
                    // closed and MsgHidePicture is sent synchronously.
                    case (Int16)TwMSG.CloseDSOK:
                        Finish();

                        WinAPI.SendMessage(hMainWnd, MsgHidePicture, IntPtr.Zero, IntPtr.Zero);
                        break;
                    default:
                        break;
                }
            }

            return rc == TwRC.DSEvent;
        }

        /// <summary>
        /// True when the source product name starts with "isr" in any letter case; false while no
        /// source name has been recorded.
        /// </summary>
        private bool IsISRScanner => !string.IsNullOrEmpty(strScannerName) && strScannerName.StartsWith("isr", StringComparison.OrdinalIgnoreCase);
        #endregion

        #region 外部方法
        /// <summary>
        /// 显示扫描仪界面
        /// </summary>
        /// <returns></returns>
        public bool Setup()
        {
            // Opens the manager and the source as needed and shows the source's own settings UI.
            return TWEnableDSUIOnly();
        }

        /// <summary>
        /// 扫描
        /// </summary>
        /// <returns></returns>
        public bool Acquire()
        {
            // Resets the image count for a new batch and enables the source: "isr" sources show
            // their own UI (1), others scan with the UI hidden (0). The images arrive later
            // through ProcessMessage.
            nImageIndex = 0;
            if (IsISRScanner)
                return TWEnableDS(1);
            return TWEnableDS(0);
        }

        /// <summary>
        /// 完成
        /// </summary>
        public void Finish()
        {
            // Each step checks its own flags and refuses while the previous state is still held.
            // If DisableDS fails, CloseDS and CloseDSM both return false and the session stays
            // open. Return values are ignored.
            TWDisableDS();
            TWCloseDS();
            TWCloseDSM();
        }
        #endregion

        #region 图像传输
        /// <summary>
        /// Pulls images one at a time until the source reports none pending, queuing each handle
        /// with a generated file name. It then closes the session, posts MsgTwainReceiveEnd and
        /// logs whether the batch is complete.
        /// </summary>
        public void DoNativeTransfer()
        {
            TwRC rc = TwRC.Failure;
            TwPendingXfers pxfr = new TwPendingXfers();
            IntPtr hbitmap = IntPtr.Zero;

            // The index restarts at zero here, so each XferReady batch starts its names at 0001.
            nImageIndex = 0;
            pxfr.Count = 0;
            do
            {
                // Progress is sent before the first image of every sheet: with nSide 2 at index 0,
                // 2, 4 and so on; with nSide 1 before every image. SendMessage waits until the
                // window has handled it.
                if (nImageIndex % nSide == 0)
                {
                    WinAPI.SendMessage(hMainWnd, MsgTwainReceiveProgress, IntPtr.Zero, IntPtr.Zero);
                }

                // The current duplex state is read before each transfer and later compared with
                // nSide to log changes made during the batch.
                var duplex = getScanningDuplex();

                try
                {
                    // hbitmap receives the new image handle. An exception leaves the loop at once,
                    // skipping EndXfer for this image, but Finish below still runs.
                    rc = DSixfer(twAppID, twDSID, TwDG.Image, TwDAT.ImageNativeXfer, TwMSG.Get, ref hbitmap);
                    logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@图像获取@Bitmap:{hbitmap.ToString("x8")},Index:{nImageIndex},RC:{rc.ToString()},Pending:{pxfr.Count}");
                }
                catch (Exception ex)
                {
                    logger.Error($"扫描图像@ImageNativeXfer@{ex.Message}");
                    break;
                }

                switch (rc)
                {
                    case TwRC.XferDone:
                        lock (bitmapQueueLock)
                        {
                            string fileName = string.Empty;

                            // Odd nSide gives tag_time_0001.bmp, 0002 and so on. Even nSide pairs
                            // the images: index 0 → 0001_A, 1 → 0001_B, 2 → 0002_A. The
                            // post-increment means each name uses the index from before the
                            // increment.
                            if (nSide % 2 == 1)
                            {
                                fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}.bmp", strFileTag, strScanningTime, 1 + nImageIndex++));
                            }
                            else
                            {
                                if (nImageIndex % 2 == 0)
                                {
                                    fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}_A.bmp", strFileTag, strScanningTime, (nImageIndex++) / 2 + 1));
                                }
                                else
                                {
                                    fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}_B.bmp", strFileTag, strScanningTime, (nImageIndex++) / 2 + 1));
                                }
                            }

                            var data = new BitmapData();
                            data.fileName = fileName;
                            data.hBitmap = hbitmap;
                            // nIndex is stored after the increment, so the first image of a batch
                            // carries 1.
                            data.nIndex = nImageIndex;
                            // The image handle is queued as it is; nothing in this loop frees it.
                            bitmapQueue.Enqueue(data);

                            var name = Path.GetFileName(fileName);

                            // getScanningDuplex gives 1, 2, or -1 on error; any difference from
                            // nSide, including -1, counts as a change.
                            if (duplex != nSide)
                            {
                                var error = $"扫描过程中单双面设置发生改变:Setting:{nSide},Actual:{duplex},File:{name},Queue:{bitmapQueue.Count},Index:{nImageIndex}";
                                // This message always contains the first entry of errors, so idx
                                // is 0 and occurs limits these lines to five per instance.
                                var idx = Array.FindIndex(errors, err => error.IndexOf(err) >= 0);
                                if (idx >= 0)
                                {
                                    var tar = errors[idx];
                                    if (!occurs.ContainsKey(tar)) occurs.Add(tar, 0);
                                    occurs[tar]++;
                                    if (occurs[tar] <= 5)
                                    {
                                        logger.Error(error);
                                    }
                                }
                            }

                            logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@图像入队@Bitmap:{hbitmap.ToString("x8")},Queue:{bitmapQueue.Count},Side:{duplex},File:{name},Index:{nImageIndex}");
                        }

                        try
                        {
                            // EndXfer acknowledges the image and refreshes pxfr.Count, and a
                            // nonzero count keeps the loop running; if the call throws, the count
                            // is set to 0 to stop the loop.
                            DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        }
                        catch (Exception ex)
                        {
                            logger.Error($"扫描图像@PendingXfers@{ex.Message}");
                            pxfr.Count = 0;
                        }
                        break;
                    // Cancel, Failure and any other code also send EndXfer, then set the count to
                    // 0, which ends the batch.
                    case TwRC.Cancel:
                        DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@取消状态@Bitmap:{hbitmap.ToString("x8")}@Pending:{pxfr.Count}");
                        pxfr.Count = 0;
                        break;
                    case TwRC.Failure:
                        DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@失败状态@Bitmap:{hbitmap.ToString("x8")}@Pending:{pxfr.Count}");
                        pxfr.Count = 0;
                        break;
                    default:
                        DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@其他状态@Bitmap:{hbitmap.ToString("x8")}@Pending:{pxfr.Count}");
                        pxfr.Count = 0;
                        break;
                }
            }
            while (pxfr.Count != 0);

            // Once the loop exits, the session is closed before the end message is posted.
            Finish();

            WinAPI.PostMessage(hMainWnd, MsgTwainReceiveEnd, IntPtr.Zero, IntPtr.Zero);

            int status = 1;
            // A missing page is flagged when duplex scanning produced an odd number of images. For
            // example, 5 images with nSide 2 means the third sheet has only its A side.
            if (nSide % 2 == 0 && nImageIndex % 2 == 1)
                status = -1;
            logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@扫描批次:{strScanningTime}@图像数量:{nImageIndex}@状态:{(status == 1 ? "正常" : "缺页")}");
            if (status == -1)
            {
                logger.Error($"扫描缺页,Preffix:{strFileTag}_{strScanningTime},FileCount:{nImageIndex},Scanner:{strScannerName}");
            }
        }

        /// <summary>
        /// Same transfer loop for "isr" sources; ProcessMessage calls it with _hasDoNativeTransfer
        /// set. It does not reset nImageIndex, so numbering continues from Acquire or
        /// ResetImageIndex, and its cancel lines are limited like the duplex warnings.
        /// </summary>
        public void DoNativeTransferForISR()
        {
            TwRC rc = TwRC.Failure;
            TwPendingXfers pxfr = new TwPendingXfers();
            IntPtr hbitmap = IntPtr.Zero;

            pxfr.Count = 0;
            // The loop repeats while transfers remain or while _hasDoNativeTransfer is still true.
            // Because ProcessMessage sets the flag before calling, leaving depends on the
            // CloseDSReq branch clearing it or on the break after an exception.
            do
            {
                if (nImageIndex % nSide == 0)
                {
                    WinAPI.SendMessage(hMainWnd, MsgTwainReceiveProgress, IntPtr.Zero, IntPtr.Zero);
                }

                var duplex = getScanningDuplex();
                try
                {
                    rc = DSixfer(twAppID, twDSID, TwDG.Image, TwDAT.ImageNativeXfer, TwMSG.Get, ref hbitmap);
                    logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@图像获取@Bitmap:{hbitmap.ToString("x8")},Index:{nImageIndex},RC:{rc.ToString()},Pending:{pxfr.Count}@DoNativeTransfer:{_hasDoNativeTransfer}");
                }
                catch (Exception ex)
                {
                    logger.Error($"扫描图像@ImageNativeXfer@{ex.Message}");
                    break;
                }

                switch (rc)
                {
                    case TwRC.XferDone:
                        lock (bitmapQueueLock)
                        {
                            string fileName = string.Empty;

                            if (nSide % 2 == 1)
                            {
                                fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}.bmp", strFileTag, strScanningTime, 1 + nImageIndex++));
                            }
                            else
                            {
                                if (nImageIndex % 2 == 0)
                                {
                                    fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}_A.bmp", strFileTag, strScanningTime, (nImageIndex++) / 2 + 1));
                                }
                                else
                                {
                                    fileName = Path.Combine(strImageFolder, string.Format("{0}_{1}_{2:0000}_B.bmp", strFileTag, strScanningTime, (nImageIndex++) / 2 + 1));
                                }
                            }

                            var data = new BitmapData();
                            data.fileName = fileName;
                            data.hBitmap = hbitmap;
                            data.nIndex = nImageIndex;
                            bitmapQueue.Enqueue(data);

                            var name = Path.GetFileName(fileName);

                            if (duplex != nSide)
                            {
                                var error = $"扫描过程中单双面设置发生改变:Setting:{nSide},Actual:{duplex},File:{name},Queue:{bitmapQueue.Count},Index:{nImageIndex}";
                                var idx = Array.FindIndex(errors, err => error.IndexOf(err) >= 0);
                                if (idx >= 0)
                                {
                                    var tar = errors[idx];
                                    if (!occurs.ContainsKey(tar)) occurs.Add(tar, 0);
                                    occurs[tar]++;
                                    if (occurs[tar] <= 5)
                                    {
                                        logger.Error(error);
                                    }
                                }
                            }

                            logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@图像入队@Bitmap:{hbitmap.ToString("x8")},Queue:{bitmapQueue.Count},Side:{duplex},File:{name},Index:{nImageIndex}@DoNativeTransfer:{_hasDoNativeTransfer}");
                        }

                        try
                        {
                            DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        }
                        catch (Exception ex)
                        {
                            logger.Error($"扫描图像@PendingXfers@{ex.Message}");
                            pxfr.Count = 0;
                        }
                        break;
                    case TwRC.Cancel:
                        DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);

                        // The cancel line contains the second entry of errors, so idx1 is 1; at
                        // most five cancel lines are logged per instance and later ones are
                        // dropped.
                        var info = $"\t扫描图像@This:{hMainWnd.ToString("x8")}@取消状态@Bitmap:{hbitmap.ToString("x8")}@Pending:{pxfr.Count}@DoNativeTransfer:{_hasDoNativeTransfer}";
                        var idx1 = Array.FindIndex(errors, err => info.IndexOf(err) >= 0);
                        if (idx1 >= 0)
                        {
                            var tar = errors[idx1];
                            if (!occurs.ContainsKey(tar)) occurs.Add(tar, 0);
                            occurs[tar]++;
                            if (occurs[tar] <= 5)
                            {
                                logger.Info(info);
                            }
                        }
                        pxfr.Count = 0;
                        break;
                    case TwRC.Failure:
                        DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@失败状态@Bitmap:{hbitmap.ToString("x8")}@Pending:{pxfr.Count}@DoNativeTransfer:{_hasDoNativeTransfer}");
                        pxfr.Count = 0;
                        break;
                    default:
                        DSpxfer(twAppID, twDSID, TwDG.Control, TwDAT.PendingXfers, TwMSG.EndXfer, pxfr);
                        logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@其他状态@Bitmap:{hbitmap.ToString("x8")}@Pending:{pxfr.Count}@DoNativeTransfer:{_hasDoNativeTransfer}");
                        pxfr.Count = 0;
                        break;
                }
            }
            while (pxfr.Count != 0 || _hasDoNativeTransfer);

            Finish();

            WinAPI.PostMessage(hMainWnd, MsgTwainReceiveEnd, IntPtr.Zero, IntPtr.Zero);

            int status = 1;
            if (nSide % 2 == 0 && nImageIndex % 2 == 1)
                status = -1;
            logger.Info($"\t扫描图像@This:{hMainWnd.ToString("x8")}@扫描批次:{strScanningTime}@图像数量:{nImageIndex}@状态:{(status == 1 ? "正常" : "缺页")}");
            if (status == -1)
            {
                logger.Error($"扫描缺页,Preffix:{strFileTag}_{strScanningTime},FileCount:{nImageIndex},Scanner:{strScannerName}");
            }
        }

        /// <summary>
        /// Categories for limiting log lines; each message is matched against these entries by
        /// substring, in this order.
        /// </summary>
        private string[] errors = new string[] { "扫描过程中单双面设置发生改变", "取消状态", "失败状态" };
        /// <summary>
        /// Counts per category over the instance's whole life. It is never cleared, so after five
        /// hits a category stays silent in every later batch.
        /// </summary>
        private Dictionary<string, int> occurs = new Dictionary<string, int>();

        /// <summary>
        /// 取得扫描仪单双面设置状态
        /// </summary>
        /// <returns></returns>
        private int getScanningDuplex()
        {
            // Reads DuplexEnabled the same way GetScannerSettings does: 1 maps to 2 images per
            // sheet and other values to 1. Any exception while reading returns -1.
            try
            {
                TwCapability cap = new TwCapability(TwCap.DuplexEnabled);
                TwRC rc = DScap(twAppID, twDSID, TwDG.Control, TwDAT.Capability, TwMSG.Get, cap);
                IntPtr pbuffer = GlobalLock(cap.Handle);
                short capType = cap.ConType;
                short itemType = Marshal.ReadInt16(pbuffer, 0);
                byte val = Marshal.ReadByte(pbuffer, 2);
                int isDu = val == 1 ? 2 : 1; // 0单面1双面
                GlobalUnlock(cap.Handle);
                GlobalFree(cap.Handle);
                cap.Handle = IntPtr.Zero;
                return isDu;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// 扫描的页数
        /// </summary>
        /// <returns></returns>
        public int GetImageCount()
        {
            // Integer division counts only complete sheets: 5 images with nSide 2 give 2; nSide 0
            // would throw.
            return nImageIndex / nSide;
        }

        /// <summary>
        /// 获取设备名称
        /// </summary>
        /// <returns></returns>
        public string GetScannerName()
        {
            return strScannerName;
        }

        public string GetScannerSN()
        {
            return strScannerSN;
        }

        /// <summary>
        /// 获取设备指示器状态
        /// </summary>
        /// <returns></returns>
        public int GetIndicator()
        {
            return showScanningIndicator;
        }

        /// <summary>
        /// 重置图片索引号
        /// </summary>
        public void ResetImageIndex()
        {
            // Lets the caller restart numbering; DoNativeTransferForISR continues from whatever
            // value is set here.
            nImageIndex = 0;
        }
        #endregion

    }

}
