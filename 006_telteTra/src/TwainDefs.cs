using System;
using System.Runtime.InteropServices;

namespace telteTra
{
    #region Twain 结构
    /// <summary>
    /// TWAIN 能力号，名称为 Twain.cs 所用；值取自 TWAIN 规范，厂商能力号取自 selreTia 的 TwCap。
    /// </summary>
    internal enum TwCap : ushort
    {
        XferCount = 0x0001,
        IPixelType = 0x0101,
        IUnits = 0x0102,
        IXferMech = 0x0103,
        Brightness = 0x1101,
        Contrast = 0x1103,
        IBitDepth = 0x112B,
        XResolution = 0x1118,
        YResolution = 0x1119,
        DuplexEnabled = 0x1013,
        FeedEnabled = 0x1002,
        AutoFeed = 0x1007,
        Indicators = 0x100B,
        SerialNumber = 0x1024,
        AutoBorderDetect = 0x1150,
        AutoDeskew = 0x1151,

        CanonDiscardBlankPage = 0x8001,
        CanonLengthDetect = 0x803F,
        CanonUltraSonicDetect = 0x8040,
        CanonAutoOrietation = 0x803B,
        CanonRemovePunch = 0x8065,
        CanonRemoveBlackFrame = 0x8025,
        // 以下两个厂商能力号代码中没有给出，取 TWAIN 自定义区 (0x8000 起) 中未用的值。
        CanonBackpageRotate180 = 0x8F01,
        CanonAutoTurnPage = 0x8F02,

        PanosonicDiscardBlankPage = 0x8216,
        PanosonicAutoOrietation = 0x8230,
        PanosonicAutoFitPage = 0x8204,
        PanosonicRemovePunch = 0x8228,
        PanosonicDoubleFeedDetect = 0x812B,
        PanosonicDoubleFeedAction = 0x8138,

        HuaGaoRemoveBlackFrame = 0x8004,
        HuaGaoRemovePunch = 0x8018,
        HuaGaoUltraSonicDetect = 0x103F,
    }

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

    /// <summary>数据组 DG_*</summary>
    [Flags]
    internal enum TwDG : short
    {
        Control = 0x0001,
        Image = 0x0002,
        Audio = 0x0004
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
        GetDefault = 0x0003,
        Set = 0x0006,
        XferReady = 0x0101,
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
        INT16 = 0x0001,
        INT32 = 0x0002,
        UINT16 = 0x0004,
        BOOL = 0x0006,
        FIX32 = 0x0007,
        STR32 = 0x0009,
        STR64 = 0x000A,
        STR128 = 0x000B,
        STR255 = 0x000C,
        STR1024 = 0x000D,
        UNI512 = 0x000E
    }

    /// <summary>
    /// Pack = 2 matches TWAIN's two-byte structure packing; default packing would pad before 4- and
    /// 8-byte fields and shift them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Ansi)]
    internal struct TwVersion
    {
        public short MajorNum;
        public short MinorNum;
        public short Language;
        public short Country;
        /// <summary>
        /// 34 bytes is TWAIN's TW_STR32; longer strings are cut to fit with a terminating null.
        /// </summary>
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
        public IntPtr ParentHand;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct TwEvent
    {
        public nint EventPtr;
        public short Message;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwPendingXfers
    {
        /// <summary>
        /// With Pack = 2, EOJ sits at offset 2 and the structure is 6 bytes.
        /// </summary>
        public short Count;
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
            // The cast keeps all 16 bits, so vendor numbers such as 0x8001 become negative shorts
            // but reach the source unchanged.
            Cap = (short)cap;
            // -1 is 0xFFFF, TWON_DONTCARE16: on Get the source chooses the container type.
            ConType = -1;
        }

        public TwCapability(TwCap cap, int value, TwType type)
        {
            Cap = (short)cap;
            ConType = 5; // TWON_ONEVALUE
            // 0x42 is GMEM_MOVEABLE | GMEM_ZEROINIT; 6 bytes is TW_ONEVALUE packed to two bytes: a
            // 2-byte item type, then a 4-byte item.
            Handle = Twain.GlobalAlloc(0x42, 6);
            IntPtr p = Twain.GlobalLock(Handle);
            Marshal.WriteInt16(p, 0, (short)type);
            if (type == TwType.FIX32)
            {
                // Only the whole part is set, cut to 16 bits: 300 gives 300.0, 70000 gives 4464.0.
                Marshal.WriteInt16(p, 2, (short)value); // Whole
                Marshal.WriteInt16(p, 4, 0);            // Frac
            }
            else
            {
                // Every other type gets four bytes; little-endian puts the low two first, so
                // 16-bit types such as BOOL still read right: true is 01 00 00 00.
                Marshal.WriteInt32(p, 2, value);
            }
            // Unlocked before the handle is passed on; the source locks it again to read.
            Twain.GlobalUnlock(Handle);
        }

        /// <summary>
        /// A caller that frees Handle itself must zero it first, or this frees the block again.
        /// </summary>
        ~TwCapability()
        {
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
    internal class TwImageLayout { }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwExtImageInfo { }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwSetupMemXfer { }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal class TwImageMemXfer { }
    #endregion

    /// <summary>扫描队列中的一幅图像：DIB 全局句柄与要写成的文件名。</summary>
    public class BitmapData
    {
        public string fileName;
        public IntPtr hBitmap;
        public int nIndex;
    }
}
