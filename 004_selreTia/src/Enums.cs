namespace selreTia
{
    /// <summary>
    /// 切割区域的类型（RectangleSetting.Type / Region.Type）。The values are those the server stores for the
    /// answer-sheet region kinds (enumASIRegionType): getAllRegions (Form1.LoadConfig.cs) drops 0, 4, -1 and -2 from the saved regions,
    /// Args holds score settings for 6, and ImageTypeForm's rules test 1 (objective) and 2/6 (subjective).
    /// </summary>
    public enum RegionType
    {
        JustifyLocation = -1,
        涂抹区域 = 0,
        客观题 = 1,
        主观题 = 2,
        抛弃区域 = 4,
        会审区域 = 5,
        主观评分 = 6,
    }

    /// <summary>
    /// The types Save compares a region with (Form1.cs:335, 493): Objective_Choice is the objective type 1; an
    /// answer slice is saved as a question slice (the subjective type 2).
    /// </summary>
    public enum PaperCutType
    {
        Objective_Choice = 1,
        Slice_QG = 2,
        Slice_Answer = 3,
    }

    /// <summary>
    /// 识别引擎 (AutoRegionSetting.Engine, RegionF.Engine): the same field holds the score engines 1, 2, 3 and 5.
    /// </summary>
    public enum RecognitionEngine
    {
        Secondgeneration = 2,
    }

    /// <summary>
    /// 分数识别引擎 (ExtractScoreSettingF.Engine), the Tags of ScoreEngineForm's radio buttons: 1 handwritten integer,
    /// 2 integer and decimal, 3 right or wrong, 5 strike line.
    /// </summary>
    public enum ScoreEngine
    {
        StrikeLine = 5,
    }

    /// <summary>
    /// ObjectiveItemSettingF.Type: 0 filled bubbles, 1 handwritten A/B/C/D (HWABCDBlocks, always four choices).
    /// </summary>
    public enum ObjectiveItemType
    {
        Choice = 1,
    }

    /// <summary>
    /// StoneRectangleSettingF.Type of the objective (1) and the score recognition (6) regions, as in
    /// StoneImageTypeInfo.GetList.
    /// </summary>
    public enum enumStoneImageType
    {
        ObjQuestion = 1,
        TeacherScoreRecog = 6,
    }

    /// <summary>
    /// Slots of AnswerpaperF.SelectedRegions, in the fixed order of Answerpaper.SelectedRegions (0..4); the
    /// locators come after them.
    /// </summary>
    public enum SelectedRegionIndex
    {
        FronCharacterRegion = 0,
        BackCharacterRegion = 1,
        PageRegion = 2,
        StudentCodeRegion = 3,
        AbsentRegion = 4,
        FronLocator = 5,
        BackLocator = 6,
    }

    /// <summary>
    /// 缺考涂点的颜色 (FillingRegionSettingF.Type); the same values as FillingType of the integer model.
    /// </summary>
    public enum FillColor
    {
        黑色 = 0,
        蓝色 = 1,
    }

    /// <summary>
    /// FillingRegionSetting.Type: Normal is the black filling, LevelRecognize the blue one (FillColor).
    /// </summary>
    public enum FillingType
    {
        Normal = 0,
        LevelRecognize = 1,
    }
}
