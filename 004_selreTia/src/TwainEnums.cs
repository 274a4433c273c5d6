/*
 * Groups a question-item enum with TWAIN scanner definitions: capability ids, the event struct
 * passed to native code, container kinds, data groups and transfer modes. TwCap mixes standard
 * capability ids with vendor-named ids, most of them at 0x8000 or above. Some names are aliases
 * that share one number.
 */
using System;
using System.Runtime.InteropServices;

namespace selreTia
{
    public enum QuestionItemType
    {
        content,
        answer,
        ideal
    }
    #region Twain 结构
    /// <summary>
    /// 这里用来描述标准的Twain接口能力。
    /// </summary>
    internal enum TwCap : ushort
    {
        XferCount = 0x0001,
        ICompression = 0x0100,
        IPixelType = 0x0101,
        IUnits = 0x0102,
        IXferMech = 0x0103,
        Brightness = 0x1101,
        Contrast = 0x1103,
        Highlight = 0x110A,
        IBitDepth = 0x112B,
        XResolution = 0x1118,
        YResolution = 0x1119,
        DuplexEnabled = 0x1013,
        UndefinedImageSize = 0x112D,
        FeedEnabled = 0x1002,
        AutoFeed = 0x1007,
        Orientation = 0x1110,
        Rotation = 0x1121,
        AutoBorderDetect = 0x1150,
        AutoDeskew = 0x1151,
        MaxBuffers = 0x101E,
        AutoScan = 0x1010,
        Indicators = 0x100B,
        SerialNumber = 0x1024,
        // selreTia 的 Twain.cs 所用的名称（TWAIN 规范的同一能力号）
        PixelType = 0x0101,
        /// <summary>
        /// These names share values with earlier members, so Enum.ToString or Enum.GetName on such
        /// a value may return either name.
        /// </summary>
        XferMech = 0x0103,
        IndicatorModeInXferState = 0x100B,
        AutomaticSenseMedium = 0x103B,
        AutomaticColorEnabled = 0x1159,

      
        /// <summary>
        /// Ids from 0x8000 up are TWAIN's custom range, whose meaning is set by each vendor's data
        /// source.
        /// </summary>
        CanonDiscardBlankPage = 0x8001,
        CanonLengthDetect = 0x803F,
        CanonUltraSonicDetect = 0x8040,
        CanonAutoOrietation = 0x803B,
        CanonRemovePunch = 0x8065,
        CanonRemoveBlackFrame = 0x8025,

        PanosonicDiscardBlankPage = 0x8216,
        PanosonicAutoOrietation = 0x8230,
        PanosonicAutoFitPage = 0x8204,
        PanosonicRemovePunch = 0x8228,
        PanosonicDoubleFeedDetect = 0x812B,
        PanosonicDoubleFeedAction = 0x8138,

        HuaGaoRemoveBlackFrame = 0x8004,
        HuaGaoRemovePunch = 0x8018,
        HuaGaoAutoDeskew = 0x8006,
        HuaGaoLengthDetect = 0x8090,
        /// <summary>
        /// Unlike the other HuaGao ids, this one lies in the standard range below 0x8000.
        /// </summary>
        HuaGaoUltraSonicDetect = 0x103F,    

        /// <summary>
        /// selreTia 的 Twain.cs 所用的厂商能力号，代码中没有给出其值，取 TWAIN 自定义区 (0x8000 起) 中未用的值。
        /// </summary>
        CanonGrayFilter = 0x8F10,
        CanonFilmType = 0x8F11,
        CanonAutoScanTrigger = 0x8F12,
        CanonCarrierSheet = 0x8F13,
        CanonPrescan = 0x8F14,
        CanonSheetAdjustment = 0x8F15,
        CustomRanCapAstroBackgroundMode = 0x8F20,
        CustomRanCapPSoloOCREx = 0x8F21,
        CustomRanCapPSoloOCROptionFlag = 0x8F22,
        CustomRanCapUpdateEx = 0x8F23,
        CustomRanCapSpecialType = 0x8F24,
        CustomRanCapColorDropoutMode = 0x8F25,
        OCRMode = 0x8F30,
        HuagoOCROut = 0x8F31,
        HuagoDenoise = 0x8F32,
        GK600x = 0x8F33,
    }
    /// <summary>
    /// Sequential layout with 2-byte packing fixes field order and alignment for native calls;
    /// EventPtr is 4 bytes in a 32-bit process and 8 in a 64-bit one.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    struct TwEvent
    {
        public nint EventPtr;
        public short Message;
    }
    enum TwOn : short
    {
        /// <summary>
        /// Container kinds for capability values; DontCare is -1 in this signed 16-bit enum.
        /// </summary>
        Array = 3,
        Enum = 4,
        One = 5,
        Range = 6,
        DontCare = -1
    }
    /// <summary>
    /// 上层数据标识
    /// </summary>
    [Flags]
    internal enum TwDG : short
    {
        /// <summary>
        /// The values are distinct powers of two, so groups can be combined with |.
        /// </summary>
        Control = 0x0001,
        Image = 0x0002,
        Audio = 0x0004
    }
    /// <summary>
    /// 传输模式
    /// </summary>
    enum TwSX : short
    {
        Native = 0,
        File = 1,
        Memory = 2,
    }
    #endregion
}
