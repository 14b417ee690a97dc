using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Category = BallJsonData.BallCategory;
using Bonus = BallsBonuses.BallCategoryBonus;

public class BallsBonusesTests
{
    private static BallsBonuses StartBalls()
    {
        UnityEngine.EngineHost.Reset();
        var go = new GameObject("Managers");
        // Kept inactive while components are added, so all four exist before any of them starts on
        // activation.
        go.SetActive(false);
        go.AddComponent<ConfigurationManager>();
        go.AddComponent<LocalizationManager>();
        go.AddComponent<BallsManager>();
        var bonuses = go.AddComponent<BallsBonuses>();
        go.SetActive(true);
        EngineHost.RunFrame();
        return bonuses;
    }

    [Fact]
    public void ConfiguredBonusesOfThePlayersBalls()
    {
        BallsBonuses bonuses = StartBalls();
        // common balls at levels 3 and 4: 5 * 1 + 2 * 2
        Assert.Equal(9f, bonuses.GetBallCategoryBonusValue(Category.common));
        Assert.Equal(4f, bonuses.GetBallBonusValueByType(BallsBonuses.BallBonusType.xp));
        BallsBonuses.BallBonusTexts texts = bonuses.GetBallCategoryBonusTexts(Category.common);
        Assert.Equal("Coins bonus", texts.title);
        Assert.Equal("Every 5 balls of this kind add to the coins you win", texts.description);
        Assert.Equal("+9% coins", texts.perk);
    }

    [Fact]
    public void PiecewiseSumOverLevelThresholds()
    {
        BallsBonuses bonuses = StartBalls();
        BallsManager balls = BallsManager.Get();
        // These level changes only count because Setup runs after them and the values are read
        // afterwards.
        balls.GetBall(5000).Level = 21; // common: 21 + 4
        balls.GetBall(5003).Level = 33; // premium: 2 + 33
        balls.GetBall(5004).Level = 15; // vip
        balls.GetBall(5005).Level = 30; // legendary
        bonuses.Setup(new Dictionary<Category, Bonus>
        {
            [Category.common] = new Bonus(Category.common, 1, 100, BallsBonuses.BallBonusType.coins, new float[] { 10, 20 }, new float[] { 1, 2, 3 }),
            [Category.premium] = new Bonus(Category.premium, 1, 100, BallsBonuses.BallBonusType.xp, new float[] { 10, 20, 30 }, new float[] { 1, 2, 3, 4 }),
            [Category.vip] = new Bonus(Category.vip, 1, 100, BallsBonuses.BallBonusType.winnings, new float[] { 10 }, new float[] { 1, 2 }),
            [Category.legendary] = new Bonus(Category.legendary, 1, -20, BallsBonuses.BallBonusType.loss, new float[] { 10 }, new float[] { -1, -1 }),
        });
        // Common sums 21 + 4 = 25 levels: 10 at 1, 10 at 2 and 5 at 3 give 45. Premium sums 35: 10
        // + 20 + 30 + 5 × 4 = 80. Vip sums 15: 10 + 5 × 2 = 20.
        Assert.Equal(45f, bonuses.GetBallCategoryBonusValue(Category.common));
        Assert.Equal(80f, bonuses.GetBallCategoryBonusValue(Category.premium));
        Assert.Equal(20f, bonuses.GetBallCategoryBonusValue(Category.vip));
        // The steps alone give -10 + 20 × -1 = -30, but the expected value is -20, which is the
        // third constructor argument.
        Assert.Equal(-20f, bonuses.GetBallCategoryBonusValue(Category.legendary));
        Assert.Equal("20% less loss", bonuses.GetBallCategoryBonusTexts(Category.legendary).perk);
    }
}
