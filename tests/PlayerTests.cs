using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MoveTests : Play
{
    [Theory, InlineData(false), InlineData(true)]
    public void ArrowsMoveThePlayerAndTurnIt(bool first)
    {
        Transform player = Stand(first).transform;
        Level.Step(10, KeyCode.RightArrow);
        Assert.Equal(3, player.position.x, 2);
        Assert.Equal(0, player.eulerAngles.y);
        Level.Step(20, KeyCode.LeftArrow);
        Assert.Equal(-3, player.position.x, 2);
        Assert.Equal(180, player.eulerAngles.y);
    }
}

public class JumpTests : Play
{
    [Theory, InlineData(false), InlineData(true)]
    public void SpaceOnThePlatformJumps(bool first)
    {
        Transform player = Stand(first).transform;
        Level.Step(1, KeyCode.Space);
        // jumpForce 5 x 100 for one step: 10 units/s up, about 5.1 high
        Assert.InRange(Apex(player), 5.4f, 5.8f);
        Assert.Equal(0.5f, player.position.y);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void SpaceInTheAirDoesNothing(bool first)
    {
        Transform player = Stand(first).transform;
        Level.Step(1, KeyCode.Space);
        Level.Step(5);
        Level.Step(1, KeyCode.Space);
        Assert.InRange(Apex(player), 5.4f, 5.8f);
    }
}

public class FireTests : Play
{
    [Theory, InlineData(false), InlineData(true)]
    public void ZFiresTheCurrentBulletTheWayThePlayerFaces(bool first)
    {
        Level.PickUp("BulletTwo", -1.5f, !first);
        Stand(first);
        Level.Step(1, KeyCode.Z);
        Transform bullet = Tagged("Bullet").Single().transform;
        Assert.Equal(1, bullet.position.x, 2);
        Level.Step(10);
        // speed 10 x 100 for one step: 20 units/s
        Assert.Equal(5, bullet.position.x, 1);

        Level.Step(5, KeyCode.LeftArrow);
        Level.Step(1, KeyCode.LeftArrow, KeyCode.Z);
        Transform power = Tagged("PowerBullet").Single().transform;
        Assert.Equal(-2.8f, power.position.x, 2);
        Level.Step(10);
        Assert.Equal(-7.6f, power.position.x, 1);
        if (!first)
        {
            Assert.Contains("[sound] BulletSfx", output.ToString());
            Assert.Contains("[sound] PBulletSfx", output.ToString());
        }
    }

    [Fact]
    public void PowerBulletLastsTenSeconds()
    {
        Level.PickUp("BulletTwo", 0.5f);
        Stand();
        Level.Step(490);
        Level.Step(1, KeyCode.Z);
        Assert.Single(Tagged("PowerBullet"));
        Level.Step(20);
        Level.Step(1, KeyCode.Z);
        Assert.Single(Tagged("Bullet"));
    }
}

public class UltimateTests : Play
{
    [Theory, InlineData(false), InlineData(true)]
    public void XFiresTheUltimateWhenTheBarIsFull(bool first)
    {
        Stand(first);
        Slider bar = Level.Hud.GetComponent<Slider>();
        Level.Step(250);
        Assert.Equal(5, bar.value, 1);
        Level.Step(250);
        Assert.Equal(10, bar.value);
        Level.Step(1, KeyCode.X);
        Level.Step(1);
        Assert.Single(Tagged("SSbullet"));
        Assert.InRange(bar.value, 0, 0.05f);
    }

    [Theory, InlineData(false), InlineData(true)]
    public void XWithTheBarNotFullFiresNothing(bool first)
    {
        Stand(first);
        Level.Step(400);
        Level.Step(1, KeyCode.X);
        Level.Step(1);
        Assert.Empty(Tagged("SSbullet"));
    }
}

public class PickUpTests : Play
{
    [Fact]
    public void PickUpsTakeEffectAndAreRemoved()
    {
        var player = (CharacterTwoBehaviour)Stand();
        string[] tags = { "BulletTwo", "Armor", "SpeedUp", "GM" };
        for (int i = 0; i < tags.Length; i++)
        {
            Level.PickUp(tags[i], 2 + 1.5f * i);
        }
        Level.Step(15, KeyCode.RightArrow);
        Assert.Equal(1, player.GetCharCurrentBulletIndex());
        Assert.Equal(5, player.GetCharArmor());
        Assert.Equal(20, player.GetCharMovespeed());
        Assert.All(tags.Take(3), tag => Assert.Empty(Tagged(tag)));
        Level.Step(10, KeyCode.RightArrow);
        Assert.Equal("Level2", Host.LoadedScene);
    }

    [Fact]
    public void ArmorAndHPAreCappedAtTheirBars()
    {
        var player = (CharacterTwoBehaviour)Stand();
        Level.Enemy(1, player.transform);
        Level.Step(1);
        Assert.Equal(5, player.GetCharHP());
        foreach (string tag in new[] { "HP", "HP", "Armor", "Armor", "Armor" })
        {
            Level.PickUp(tag, 0);
            Level.Step(1);
            Assert.Equal(10, player.GetCharHP());
        }
        Assert.Equal(10, player.GetCharHP());
        Assert.Equal(10, player.GetCharArmor());
        Assert.Equal(10, player.ArmorSlider.value);
    }

    [Fact]
    public void SpeedUpLastsTwentySeconds()
    {
        Level.PickUp("SpeedUp", 0.5f);
        var player = (CharacterTwoBehaviour)Stand();
        Level.Step(990);
        Assert.Equal(20, player.GetCharMovespeed());
        Level.Step(20);
        Assert.Equal(15, player.GetCharMovespeed());
    }
}

public class HurtTests : Play
{
    [Fact]
    public void EnemyTouchHurtsAndIsRemoved()
    {
        var player = (CharacterTwoBehaviour)Stand();
        EnemyBehaviour enemy = Level.Enemy(3, player.transform);
        Level.Step(40);
        Assert.Equal(5, player.GetCharHP());
        Assert.Equal(5, player.HPslider.value);
        Assert.False(Alive(enemy.gameObject));
        Assert.Contains("[sound] PlayerHurt", output.ToString());
    }

    [Fact]
    public void ArmorTakesTheHitFirstAndHPTheRest()
    {
        Level.PickUp("Armor", 0.5f);
        var player = (CharacterTwoBehaviour)Stand();
        Level.Enemy(1, player.transform).atkDmg = 3;
        Level.Step(1);
        Assert.Equal(2, player.GetCharArmor());
        Assert.Equal(10, player.GetCharHP());
        Level.Enemy(1, player.transform).atkDmg = 5;
        Level.Step(1);
        Assert.Equal(0, player.GetCharArmor());
        Assert.Equal(0, player.ArmorSlider.value);
        Assert.Equal(7, player.GetCharHP());
    }

    [Fact]
    public void HPZeroEndsTheGame()
    {
        var player = (CharacterTwoBehaviour)Stand();
        Level.Enemy(1, player.transform).atkDmg = 10;
        Level.Step(1);
        Assert.Contains("Dead", output.ToString());
        Assert.Equal("GameOver", Host.LoadedScene);
    }
}
