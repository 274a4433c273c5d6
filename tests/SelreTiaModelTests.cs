using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MyOA.URIResource;
using selreTia;
using Xunit;

namespace Syvivia.Tests
{
    /// <summary>selreTia's template models as Form1 saves them (integer twins) and loads them again (float models).</summary>
    public class SelreTiaModelTests
    {
        /// <summary>
        /// Saving through the integer twins rounds each coordinate, so 40.4 comes back as 40 and
        /// 50.6 comes back as 51. The assertions below depend on those exact numbers.
        /// </summary>
        [Fact]
        public void SavedIntegerSettingsReloadAsTheFloatModels()
        {
            // 分数识别: Save sends Args in the integer form (ToRectangleSettings), the next load parses it as ExtractScoreSettingF.
            var score = new ExtractScoreSettingF { Engine = (int)ScoreEngine.StrikeLine, Parent = new RectangleF(40.4f, 50, 100, 30), Rects = { new RectangleF(50.6f, 60, 40, 10) } };
            // The four units carry the integer scores 0 to 3, which come back as the floats 0, 1,
            // 2 and 3.
            score.StrikeScoreUnits.AddRange(Enumerable.Range(0, 4).Select(i => new StrikeScoreUnit { Score = i }));
            var setting = new RectangleSetting { Type = (int)RegionType.主观评分, TH = "13" };
            setting.Args = JsonMapper.ConvertToJsonData(score.Transfer()).ToJson();
            var others = new RectangleSetting { Type = (int)RegionType.主观题, TH = "14" };
            var saved = new List<RectangleSetting> { setting, others }.ConvertToJsonData().ToJson();

            var loaded = saved.ParseFromJsonData<List<RectangleSetting>>();
            var back = loaded[0].extractScoreSetting;
            Assert.Equal(5, back.Engine);
            Assert.Equal(new RectangleF(40, 50, 100, 30), back.Parent);
            Assert.Equal(new RectangleF(51, 60, 40, 10), back.Rects.Single());
            Assert.Equal(new float[] { 0, 1, 2, 3 }, back.StrikeScoreUnits.Select(u => u.Score));
            // A setting that was never given Args reloads with an empty string, not null.
            Assert.Equal("", loaded[1].Args);

            // 分类区域 and 客观题 settings: saved through Transfer, read back as the F models.
            var classfy = new ClassfyRegionSettingF { TH = "15;16", X = 10, Y = 20, Width = 200, Height = 50, FillCount = 3, FillDirection = 1, FillX = 20.5f, FillY = 30, FillWidth = 10, FillHeight = 8, FillSpace = 5 };
            var classfyBack = new List<ClassfyRegionSettingF> { classfy }.ConvertAll(c => c.Transfer()).ConvertToJsonData().ToJson()
                .ParseFromJsonData<List<ClassfyRegionSettingF>>().Single();
            Assert.Equal("15;16", classfyBack.TH);
            // The fill region spans FillCount cells and the gaps between them: 3 × 10 + 2 × 5 = 40
            // wide and FillHeight 8 tall. FillX 20.5 comes back as 20, and X and Y are not added.
            Assert.Equal(new RectangleF(20, 30, 40, 8), classfyBack.getGlobalFillRegion());

            var objective = new ObjectiveItemSettingF { TH = "1-5", Type = 0, ItemCount = 2, ChoiceCount = 2 };
            objective.ItemCellMatrix.Add(new ObjectiveItemCellsF { Regions = { new RectangleF(10.2f, 10, 8, 6), new RectangleF(20, 10, 8, 6) } });
            objective.ItemCellMatrix.Add(new ObjectiveItemCellsF { Regions = { new RectangleF(10, 20, 8, 6), new RectangleF(20, 20, 8, 6.6f) } });
            var objectiveBack = new List<ObjectiveItemSettingF> { objective }.ConvertAll(o => o.Transfer()).ConvertToJsonData().ToJson()
                .ParseFromJsonData<List<ObjectiveItemSettingF>>().Single();
            Assert.Equal("1-5", objectiveBack.TH);
            // The item region is the union of all cells. The left edge 10.2 comes back as 10, the
            // right edge is 20 + 8 = 28 (width 18), and the bottom 20 + 6.6 rounds to 27 (height
            // 17).
            Assert.Equal(new RectangleF(10, 10, 18, 17), objectiveBack.ItemRegion);
        }

        [Fact]
        public void ScoreSettingScalesAndMovesWithItsStrikeCells()
        {
            var score = new ExtractScoreSettingF { Rects = { new RectangleF(100, 200, 100, 20) }, StrikeScoreUnits = { new StrikeScoreUnit(), new StrikeScoreUnit(), new StrikeScoreUnit(), new StrikeScoreUnit() } };
            // A 100-wide box split into four units gives cells 25 wide, so unit 1 starts at 100 +
            // 25 = 125.
            Assert.Equal(new RectangleF(125, 200, 25, 20), score.StrikeScoreRegions[1]);

            // Form1 works at display scale (Scaling) and hands a block's boxes to the dialogs in block coordinates (Offset).
            var local = score.Scaling(0.5f).Offset(-40, -90);
            // Scaling comes first, then Offset: 100 × 0.5 − 40 = 10 and 200 × 0.5 − 90 = 10, with
            // the size halved to 50 × 10.
            Assert.Equal(new RectangleF(10, 10, 50, 10), local.Rects[0]);
            // The strike cells follow the scaled box: 50 / 4 = 12.5 wide, and unit 1 starts at 10
            // + 12.5 = 22.5.
            Assert.Equal(new RectangleF(22.5f, 10, 12.5f, 10), local.StrikeScoreRegions[1]);
            // A Parent that was never set stays empty through both steps.
            Assert.True(local.Parent.IsEmpty);
            // A tall box is cut across.
            var tall = new ExtractScoreSettingF { Rects = { new RectangleF(0, 0, 10, 90) }, StrikeScoreUnits = { new StrikeScoreUnit(), new StrikeScoreUnit(), new StrikeScoreUnit() } };
            // A box taller than it is wide is cut along y: 90 / 3 = 30 per unit, so unit 2 starts
            // at y 60.
            Assert.Equal(new RectangleF(0, 60, 10, 30), tall.StrikeScoreRegions[2]);
        }
    }
}
