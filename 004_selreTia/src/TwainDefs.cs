using System;
using System.Runtime.InteropServices;

namespace selreTia
{
    #region Twain 结构
    /// <summary>返回码 TWRC_*</summary>
    internal enum TwRC : short
    {
        Success = 0x0000,
        Failure = 0x0001,
        CheckStatus = 0x0002,
        Cancel = 0x0003,
        DSEvent = 0x0004,
        NotDSEvent = 0x0005,
        XferDone = 0x0006,
        EndOfList = 0x0007
    }

    /// <summary>数据参数类型 DAT_*</summary>
    internal enum TwDAT : short
    {
        Capability = 0x0001,
        Event = 0x0002,
        Identity = 0x0003,
        Parent = 0x0004,
        PendingXfers = 0x0005,
        UserInterface = 0x0009,
        ImageNativeXfer = 0x0104
    }

    /// <summary>消息 MSG_*</summary>
    internal enum TwMSG : short
    {
        Get = 0x0001,
        GetFirst = 0x0004,
        GetNext = 0x0005,
        Set = 0x0006,
        XFerReady = 0x0101,
        CloseDSReq = 0x0102,
        CloseDSOK = 0x0103,
        OpenDSM = 0x0301,
        CloseDSM = 0x0302,
        OpenDS = 0x0401,
        CloseDS = 0x0402,
        UserSelect = 0x0403,
        DisableDS = 0x0501,
        EnableDS = 0x0502,
        EnableDSUIOnly = 0x0503,
        ProcessEvent = 0x0601,
        EndXfer = 0x0701
    }

    /// <summary>数据项类型 TWTY_*</summary>
    internal enum TwType : short
    {
        Int32 = 0x0002,
        UInt16 = 0x0004,
        Bool = 0x0006,
        Fix32 = 0x0007,
        Str32 = 0x0009,
        Str64 = 0x000A,
        Str128 = 0x000B,
        Str255 = 0x000C,
        Str1024 = 0x000D,
        Unicode512 = 0x000E
    }

    /// <summary>
    /// Pack = 2 fixes every field offset in these structures; changing it moves the fields the data
    /// source reads and writes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal struct TwVersion
    {
        public short MajorNum;
        public short MinorNum;
        public short Language;
        public short Country;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Info;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal class TwIdentity
    {
        public IntPtr Id;
        public TwVersion Version;
        public short ProtocolMajor;
        public short ProtocolMinor;
        public int SupportedGroups;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string Manufacturer;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ProductFamily;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 34)]
        public string ProductName;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwUserInterface
    {
        public short ShowUI;
        public short ModalUI;
        /// <summary>
        /// With Pack = 2 the handle follows the two shorts directly at offset 4.
        /// </summary>
        public IntPtr ParentHand;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwPendingXfers
    {
        public short Count;
        /// <summary>
        /// With Pack = 2, EOJ sits at offset 2 right after Count, not at offset 4.
        /// </summary>
        public int EOJ;
    }

    /// <summary>
    /// 能力：Get 时由数据源分配容器并填 ConType/Handle；Set 时在全局内存中构造单值容器 (TW_ONEVALUE)。
    /// 容器属于应用程序，调用方没有释放的由析构函数释放。
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwCapability
    {
        public short Cap;
        public short ConType;
        public IntPtr Handle;

        public TwCapability(TwCap cap)
        {
            Cap = (short)cap;
            // ConType -1 leaves the container kind for the data source to fill on Get.
            ConType = -1;
        }

        public TwCapability(TwCap cap, int value, TwType type)
        {
            Cap = (short)cap;
            ConType = 5; // TWON_ONEVALUE
            // Six bytes hold the item type (2 bytes at offset 0) and the 4-byte item at offset 2.
            Handle = Twain.GlobalAlloc(0x42, 6);
            // The memory is written through the locked pointer and unlocked again before the
            // container is handed over.
            IntPtr p = Twain.GlobalLock(Handle);
            Marshal.WriteInt16(p, 0, (short)type);
            if (type == TwType.Fix32)
            {
                // Only the whole part is written, so a Fix32 capability can be set to integers
                // only. The cast keeps just the low 16 bits of value.
                Marshal.WriteInt16(p, 2, (short)value); // Whole
                Marshal.WriteInt16(p, 4, 0);            // Frac
            }
            else
            {
                Marshal.WriteInt32(p, 2, value);
            }
            Twain.GlobalUnlock(Handle);
        }

        ~TwCapability()
        {
            // The handle is freed only here. A caller that frees it itself must set Handle to
            // IntPtr.Zero first, or it is freed twice.
            if (Handle != IntPtr.Zero)
                Twain.GlobalFree(Handle);
        }
    }

    // 以下类型只出现在从未调用的外部函数声明中。
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwStatus
    {
        public short ConditionCode;
        public short Reserved;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwImageInfo { }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwSetupMemXfer { }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwImageMemXfer { }
    #endregion

    internal enum TwLanguage : short
    {
        USA = 13
    }

    internal enum TwCountry : short
    {
        USA = 1
    }

    /// <summary>应用程序所遵循的 TWAIN 协议版本 (TWON_PROTOCOLMAJOR/MINOR)</summary>
    internal enum TwProtocol : short
    {
        Major = 1,
        Minor = 9
    }

    /// <summary>扫描进度信息 (PostScanningMessage)</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct ScanningInfo
    {
        /// <summary>
        /// This struct uses default packing, so Count starts at offset 4, after two bytes of
        /// padding.
        /// </summary>
        public short State;
        public int Count;
        public int Handle;
        public int Index;
    }

    /// <summary>扫描队列中的一幅图像：DIB 全局句柄与要写成的文件名。</summary>
    public class BitmapData
    {
        public string fileName;
        public IntPtr hBitmap;
        public int nIndex;
    }
}
