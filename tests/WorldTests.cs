/*
 * Play-mode tests that build small scenes through the shared Level helpers, advance them with
 * Level.Step (optionally holding keys), and assert on positions, health, object lifetimes, pause
 * state and what Host records. Enemy, bullet, camera, pause menu, portal and scene-change
 * behaviour are each checked in isolation. Several tests pause with Escape mid-run to show that
 * stepped time stops counting while Time.timeScale is 0. Console output captured in output is
 * checked for sound and log lines.
 */
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    [Fact]
    public void EnemyChasesItsTargetFacingIt()
    {
        Level.Platform();
        Transform target = Level.Make("Target", "Untagged", 0, 0.5f, 0).transform;
        EnemyBehaviour enemy = Level.Enemy(5, target);
        Level.Step(50);
        // After 50 steps the enemy has closed in from x 5 and settles at x 2, which is the
        // stopping distance this test pins down.
        Assert.Equal(2, enemy.transform.position.x, 2);
        Assert.False(enemy.GetComponent<SpriteRenderer>().flipX);
        // Moving the target to x 9 puts it on the enemy's other side, so one step must flip the
        // sprite.
        target.position = new Vector3(9, 0.5f);
        Level.Step(1);
        Assert.True(enemy.GetComponent<SpriteRenderer>().flipX);
    }

    [Fact]
    public void EachBulletKindTakesItsDamageUntilTheEnemyDies()
    {
        Level.Platform();
        EnemyBehaviour enemy = Level.Enemy(0, null);
        // Pointing the enemy at itself gives it a non-null target without anything to chase.
        enemy.target = enemy.transform;
        enemy.health = 17;
        // Each tuple is the health expected after that shot, starting from 17: Bullet deals 2 (17
        // to 15), PowerBullet 5 (15 to 10), and SSbullet at least 10, taking it to 0.
        foreach ((string tag, int health) in new[] { ("Bullet", 15), ("PowerBullet", 10), ("SSbullet", 0) })
        {
            GameObject shot = Shot(tag, 0.5f);
            Level.Step(2);
            Assert.Equal(health, enemy.health);
            Assert.False(Alive(shot));
        }
        // Reaching 0 health must also destroy the enemy.
        Assert.False(Alive(enemy.gameObject));
        Assert.Contains("[sound] EnemyHurtSfx", output.ToString());
    }
}

public class BulletTests : Play
{
    [Fact]
    public void BulletRemovesItselfWhenItsTimeRunsOut()
    {
        GameObject shot = Shot("Bullet", 0, 5, 1);
        Level.Step(45);
        // The 45 steps stay within the bullet's lifetime, and the 10 steps that follow pass it.
        Assert.True(Alive(shot));
        Level.Step(10);
        Assert.False(Alive(shot));
    }

    [Fact]
    public void PauseFreezesABulletsTime()
    {
        Stand();
        Level.PauseMenu();
        GameObject shot = Shot("Bullet", 0, 5, 1);
        Level.Step(45);
        Level.Step(1, KeyCode.Escape);
        // These 100 paused steps would outlast the lifetime several times over if they counted, so
        // the bullet surviving proves they do not.
        Level.Step(100);
        Assert.True(Alive(shot));
        Level.Step(1, KeyCode.Escape);
        Level.Step(10);
        Assert.False(Alive(shot));
    }

    [Fact]
    public void BlockRemovesBulletsButNotTheUltimate()
    {
        Level.Block(0);
        GameObject bullet = Shot("Bullet", 0.5f), power = Shot("PowerBullet", -0.5f), ultimate = Shot("SSbullet", 0, 0);
        Level.Step(2);
        Assert.False(Alive(bullet));
        Assert.False(Alive(power));
        // The SSbullet passes the block untouched while both ordinary kinds are removed.
        Assert.True(Alive(ultimate));
    }
}

public class SceneTests : Play
{
    [Fact]
    public void CameraKeepsItsStartingOffset()
    {
        Transform player = Stand().transform;
        Transform camera = Level.Camera(player.gameObject).transform;
        Level.Step(10, KeyCode.RightArrow, KeyCode.Space);
        Assert.Equal(player.position.x, camera.position.x, 3);
        // The camera keeps its starting offset of 2 above the player and its fixed z of -10 while
        // the player walks and jumps.
        Assert.Equal(player.position.y + 2, camera.position.y, 3);
        Assert.Equal(-10, camera.position.z);
    }

    [Fact]
    public void EscapePausesAndEscapeOrResumeUndoesIt()
    {
        Stand();
        Level.PauseMenu();
        for (int i = 0; i < 2; i++)
        {
            Level.Step(1, KeyCode.Escape);
            Assert.True(Level.Pause.PMenuUI.activeSelf);
            Assert.False(Level.Hud.activeSelf);
            Assert.Equal(0, Time.timeScale);
            if (i == 0)
            {
                // A step without the key separates the two Escape presses so the second one counts
                // as a new press.
                Level.Step(1);
                Level.Step(1, KeyCode.Escape);
            }
            else
            {
                // The second round resumes through the menu's Resume method instead of the key,
                // and both paths must restore the same state.
                Level.Pause.Resume();
            }
            Assert.False(Level.Pause.PMenuUI.activeSelf);
            Assert.True(Level.Hud.activeSelf);
            Assert.Equal(1, Time.timeScale);
            Level.Step(1);
        }
    }

    [Fact]
    public void MenuButtonsLoadASceneAndQuit()
    {
        Stand();
        Level.PauseMenu();
        Level.SceneButton.ChangToScene(2);
        Level.Step(1);
        Assert.Equal("build index 2", Host.LoadedScene);
        Level.QuitButton.QuitGame();
        Assert.Contains("Quit", output.ToString());
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void PortalMovesThePlayerHalfASecondLater()
    {
        Transform player = Stand().transform;
        Level.Portal(2, 30, player.gameObject);
        Level.Step(5, KeyCode.RightArrow);
        Level.Step(20);
        // After 25 steps the player has walked to x 1.5 and has not been moved yet. The move to x
        // 30 only lands within the next 10 steps.
        Assert.Equal(1.5f, player.position.x, 2);
        Level.Step(10);
        Assert.Equal(30, player.position.x);
    }

    [Fact]
    public void PauseStallsThePortalsWait()
    {
        Transform player = Stand().transform;
        Level.PauseMenu();
        Level.Portal(0.5f, 30, player.gameObject);
        Level.Step(1);
        Level.Step(1, KeyCode.Escape);
        Level.Step(50);
        // The player touches the portal on the first step, but 50 paused steps leave it at x 0.
        Assert.Equal(0, player.position.x);
        Level.Step(1, KeyCode.Escape);
        Level.Step(30);
        Assert.Equal(30, player.position.x);
    }

    [Fact]
    public void PlayerEnteringMoveSceneIsRemovedAndTheSceneLoads()
    {
        Transform player = Stand().transform;
        Level.MoveScene(2);
        Level.Step(10, KeyCode.RightArrow);
        Assert.Contains("collided", output.ToString());
        Assert.False(Alive(player.gameObject));
        Assert.Equal("Level3", Host.LoadedScene);
    }

    [Fact]
    public void PortalAndMoveSceneIgnoreAnythingButThePlayer()
    {
        Transform player = Stand().transform;
        Level.Portal(10, 30, player.gameObject);
        Level.MoveScene(20);
        foreach (float x in new[] { 10f, 20f })
        {
            EnemyBehaviour enemy = Level.Enemy(x, null);
            // Both enemies start on a trigger. The player staying at x 0 and the scene not
            // changing show that neither trigger reacts to an enemy.
            enemy.target = enemy.transform;
        }
        Level.Step(40);
        Assert.Equal(0, player.position.x);
        Assert.Equal(Level.Name, Host.LoadedScene);
        Assert.Equal(2, Tagged("Enemy").Length);
    }
}
