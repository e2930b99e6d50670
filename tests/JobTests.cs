// One short test for each job of ../shared/jobs.md, then the rules that the jobs rest on. Each starts
// on the example's game level and plays lines of input as the example does.
using System.Linq;
using UnityEngine;
using Xunit;

public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts on a fresh Flight level at
    /// time 0 with random seed 1. The exact numbers asserted below rest on that seed and on steps
    /// of 1/60 second.
    /// </summary>
    public JobTests() => Game.Start(Game.Level);

    static void Play(string line) => Assert.True(Game.Run(line));
    static GameObject[] All(string tag) => GameObject.FindGameObjectsWithTag(tag);
    static GameObject Player => GameObject.FindGameObjectWithTag("Player");
    /// <summary>
    /// Searches only the level's objects, so prefabs are never found. First throws when nothing
    /// matches, and of two objects with the same name it picks the earlier one.
    /// </summary>
    static GameObject Named(string name) => Engine.objects.First(g => g.name == name);
    static string Text(string name) => Named(name).GetComponent<GUIText>().text;

    static void Die()
    {
        // Plays idle frames until the player is gone, at most 900 of them (15 seconds at normal
        // time). It does not check that the player died.
        for (int i = 0; i < 900 && Player != null; i++)
            Play("1");
    }

    static GameObject Spawn(string tag, Vector3 at)
    {
        var control = Player.GetComponent<playerPlaneControl>();
        var enemy = Named("enemy spawner").GetComponent<enemyGenerator>().enemyprefab;
        var prefab = new[] { control.bullet, control.seeker, enemy, enemy.GetComponent<EnemyPlaneAI>().bullet }.First(p => p.tag == tag);
        // Keeps the prefab's rotation, so a spawned enemy faces the camera. Instantiate adds the
        // clone at once and sends Main; Start follows with the next frame.
        return (GameObject)Object.Instantiate(prefab, at, prefab.transform.rotation);
    }

    // The player keeps to the left, out of the way of the first enemy, and fires a missile at it.
    static seeker FireMissileAtFirstEnemy()
    {
        // Tilt y 1 for 540 frames (9 seconds), then one frame with W newly pressed. Single also
        // checks that exactly one missile was fired.
        Play("tilt 1 540");
        Play("tilt 1 W");
        return All("seeker").Single().GetComponent<seeker>();
    }

    [Fact]
    public void MainMenuStartsTheGameOrExits()
    {
        Game.Start(Game.Menu);
        Play("1");
        Assert.Equal(new[] { "texture logo (blank placeholder) (0, 0, 800, 600)", "button \"Start Game\" (200, 300, 200, 60)", "button \"Exit\" (200, 360, 200, 60)" }, Engine.drawn);
        // (250, 330) falls inside the Start Game button, which spans x 200 to 400 and y 300 to
        // 360. The later (250, 390) falls inside Exit, which spans y 360 to 420.
        Play("click 250 330");
        Play("1");
        Assert.Equal(new[] { "texture logo (blank placeholder) (0, 0, 800, 600)", "button \"Loading Game...\" (0, 0, 800, 600)" }, Engine.drawn);
        Assert.Equal(Game.Level, Application.loadedLevelName);
        Game.Start(Game.Menu);
        Play("click 250 390");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TiltAndArrowsSteerThePlaneAndTheCameraRollsAgainstIt()
    {
        Play("tilt -1 UpArrow 60");
        var plane = Player.transform;
        Assert.Equal(new Vector3(0.4f, 1.61f, -9.5f), plane.position);
        Assert.InRange(plane.rotation.z, 0.3f, 0.4f);
        // With a third argument, Assert.Equal compares after rounding to that many decimal places.
        // Here it checks that the camera's roll is -0.1 times the plane's.
        Assert.Equal(plane.rotation.z * -0.1f, Camera.main.transform.rotation.z, 3);
        Assert.Same(plane, playerPlaneControl.playerTransform);
        Play("tilt 1 DownArrow 40");
        Assert.InRange(plane.position.x, -0.3f, 0.3f);
        Assert.Equal(1.462245f, plane.position.y);
        Play("tilt 1 60");
        Assert.Equal(-0.4f, plane.position.x);
    }

    [Fact]
    public void GunsFireFromBothSidesEvery11FramesWithSound()
    {
        Play("Space 11");
        Assert.Equal(new[] { -0.08f, 0.08f }, All("PlayerBullet").Select(b => System.MathF.Round(b.transform.position.x, 3)).OrderBy(x => x));
        Assert.True(Player.GetComponent<AudioSource>().isPlaying);
        // Space stays held across lines: 21 frames still give one pair of bullets, and the 22nd
        // frame brings a second pair.
        Play("Space 10");
        Assert.Equal(2, All("PlayerBullet").Length);
        Play("Space 1");
        Assert.Equal(4, All("PlayerBullet").Length);
        Play("1");
        Assert.False(Player.GetComponent<AudioSource>().isPlaying);
        Play("108");
        Assert.Equal(2, All("PlayerBullet").Count(b => b.transform.position.z is > -4.1f and <= -4));
        Play("2");
        Assert.Empty(All("PlayerBullet"));
    }

    [Fact]
    public void MissileSeeksTheEnemySpinningAndEndsOnIt()
    {
        var missile = FireMissileAtFirstEnemy();
        var enemy = All("enemy").Single();
        Play("tilt 1 6");
        Assert.Same(enemy, missile.targetPlane);
        Assert.Equal(90, missile.transform.rotation.eulerAngles.z, 1);
        Assert.Equal(22.05f, Named("missile icon").transform.position.x);
        Play("tilt 1 120");
        // UnityEngine.Object's == makes destroyed objects equal null, so these references show
        // whether the objects were destroyed.
        Assert.True(missile == null && enemy == null);
        Assert.Contains(Engine.objects, g => g.name == "smoke");
        Assert.Equal(0.05f, Named("missile icon").transform.position.x);
    }

    [Fact]
    public void EnemiesComeFrom7SecondsEvery3WithLittleJitter()
    {
        // Time is frames / 60. At 415 frames (6.92 s) there is no enemy, at 425 (7.08 s) there is
        // one, at 595 (9.92 s) still one, and at 605 (10.08 s) two.
        Play("415");
        Assert.False(Named("enemy spawner").GetComponent<Renderer>().enabled);
        Assert.Empty(All("enemy"));
        Play("10");
        Assert.InRange(All("enemy").Single().transform.position.x, -0.1f, 0.1f);
        Play("170");
        Assert.Single(All("enemy"));
        Play("10");
        Assert.Equal(2, All("enemy").Length);
    }

    [Fact]
    public void EnemiesFlyAtTheCameraFollowThePlayerFireAndLeaveAfter8SecondsOrPastMinus13()
    {
        var enemy = Spawn("enemy", new Vector3(0, 1.5f, 20)).transform;
        Play("tilt 1 UpArrow 50");
        // The enemy moves 2.5 units a second toward the camera, so 50 frames take it from z 20 to
        // about 17.92.
        Assert.Equal(20 - 2.5f * 50 / 60, enemy.position.z, 1);
        Assert.InRange(enemy.position.y, 1.54f, 1.61f);
        Assert.Equal(352, enemy.rotation.eulerAngles.z, 2);
        Assert.Equal(183, enemy.rotation.eulerAngles.y, 1);
        Assert.Equal(4, All("EnemyBullet").Length);
        // 478 frames (7.97 s) after its spawn at time 0 the enemy is still there; at 483 frames
        // (8.05 s) it is gone.
        Play("tilt 1 428");
        Assert.False(enemy == null);
        Play("tilt 1 5");
        Assert.True(enemy == null);
        // This is the spawner's first enemy, from about 7 s. At 890 frames it is under 8 seconds
        // old, so passing z -13, not age, is what removes it.
        var next = All("enemy").Single().transform;
        Play("tilt 1 377");
        Assert.InRange(next.position.z, -13, -12);
        Play("tilt 1 30");
        Assert.True(next == null);
    }

    [Fact]
    public void EnemyBulletsFlyAtTheCameraForOneSecond()
    {
        Play("tilt 1 422");
        var bullet = All("EnemyBullet").First().transform;
        float z = bullet.position.z;
        Play("tilt 1 30");
        // Enemy bullets move 2.5 in 30 frames, which is 5 units a second. The bullet picked is
        // still there 59 frames later and gone by 61.
        Assert.Equal(z - 2.5f, bullet.position.z, 2);
        Play("tilt 1 29");
        Assert.False(bullet == null);
        Play("tilt 1 2");
        Assert.True(bullet == null);
    }

    [Fact]
    public void DeathExplodesCountsAndShakes()
    {
        Die();
        Assert.Equal(1, score.destroyed);
        Assert.Equal(20, cameraScript.shakeAmount);
        Assert.Contains(Engine.objects, g => g.name == "explosion");
        Assert.Contains(Engine.objects, g => g.name == "shockwave");
    }

    [Fact]
    public void DeathScreenShowsHealthZeroInSlowMotionThenItsButtons()
    {
        Play("1");
        Assert.Equal("   Health :: 100", Text("health"));
        Die();
        Play("6");
        Assert.Equal("  Health :: 0 ", Text("health"));
        // At timeScale 0.1 each frame is 1/600 second, so the 180 frames below are 0.3 seconds of
        // game time. The two buttons split the 800 × 600 screen into top and bottom halves.
        Assert.Equal(0.1f, Time.timeScale);
        Assert.Empty(Engine.drawn);
        Play("180");
        Assert.Equal(new[] { "button \"Replay Game\" (0, 0, 800, 300)", "button \"GO TO MainMenu\" (0, 300, 800, 300)" }, Engine.drawn);
    }

    [Fact]
    public void HudCountsDestroyedAndSecondsAndSlidesIn()
    {
        var hud = GameObject.FindGameObjectWithTag("GUI");
        Play("1");
        Assert.InRange(hud.transform.position.y, 0.9f, 2);
        Play("29");
        // The HUD slides down to about y 0 within half a second. After 3 seconds it is at zero and
        // its script is disabled, so Frame stops sending it Update.
        Assert.InRange(hud.transform.position.y, 0.001f, 0.05f);
        Play("150");
        Assert.Equal(Vector3.zero, hud.transform.position);
        Assert.False(hud.GetComponent<scrollGuiContainer>().enabled);
        Assert.Equal("  DISTANCE :: 3", Text("distance"));
        Die();
        Play("6");
        string distance = Text("distance");
        Play("600");
        Assert.Equal(distance, Text("distance"));
        Assert.Equal("  Destroyed :: 1", Text("destroyed"));
        Play("186");
        Play("click 400 100");
        Play("120");
        Assert.Equal("  DISTANCE :: 2", Text("distance"));
    }

    [Fact]
    public void CameraCreepsInShakesWithTheHudOnSSettlesAndEscapesToTheMenu()
    {
        var camera = Camera.main.transform;
        var rest = new Vector3(0, 1.668984f, -12.3f);
        Play("1");
        // The camera starts at z -13, creeps 0.01 in the first frame, and rests at -12.3 within
        // 121 frames.
        Assert.Equal(-12.99f, camera.position.z, 3);
        Play("120");
        Assert.Equal(rest, camera.position);
        // Holding S for two frames shakes the camera, and the HUD's offset matches the camera's.
        // The shake lasts past 22 frames but not past 27.
        Play("S 2");
        Assert.NotEqual(rest, camera.position);
        var hud = GameObject.FindGameObjectWithTag("GUI").transform.position;
        Assert.Equal(camera.position.x, hud.x, 4);
        Assert.Equal(camera.position.y - rest.y, hud.y, 4);
        Play("20");
        Assert.NotEqual(rest, camera.position);
        Play("5");
        Assert.Equal(rest, camera.position);
        Play("Escape");
        Assert.Equal(Game.Menu, Application.loadedLevelName);
    }

    [Fact]
    public void TerrainScrollsWrapsWithATurnAndStopsAtDeath()
    {
        var tile = Engine.objects.Last(g => g.name == "terrain").transform;
        Play("10");
        // The last terrain tile, the one built at z -5, moves 6 units a second: it reaches -6
        // after 10 frames.
        Assert.Equal(-6, tile.position.z, 3);
        Play("395");
        Assert.InRange(tile.position.z, 34.4f, 35);
        Assert.InRange(tile.rotation.eulerAngles.y, 180, 199.01f);
        Die();
        float z = tile.position.z;
        Play("10");
        Assert.Equal(z, tile.position.z);
    }

    [Fact]
    public void EffectsJitterFrom3SecondsAndGoAfter6()
    {
        FireMissileAtFirstEnemy();
        Play("tilt 1 110");
        var explosion = Named("explosion").transform;
        var at = explosion.position;
        Play("tilt 1 150");
        Assert.Equal(at, explosion.position);
        Play("tilt 1 60");
        Assert.NotEqual(at, explosion.position);
        Play("tilt 1 160");
        Assert.True(explosion == null);
    }

    [Fact]
    public void KillZoneRemovesTheEnemyThatFollowsThePlayerToTheRight()
    {
        Play("tilt -1 421");
        var enemy = All("enemy").Single();
        Play("tilt -1 200");
        Assert.True(enemy == null);
    }

    [Theory]
    [InlineData("enemy", "seeker", -1, false)]
    [InlineData("enemy", "PlayerBullet", 90, false)]
    [InlineData("enemy", "EnemyBullet", 100, true)]
    [InlineData("Player", "EnemyBullet", 90, true)]
    [InlineData("Player", "PlayerBullet", 100, true)]
    [InlineData("Player", "seeker", 100, true)]
    public void HitsCountByBothTags(string target, string shot, int health, bool shotStays)
    {
        // The enemy is spawned at z 0, away from the player, and the shot on the same point. Their
        // boxes overlap on the first frame, so both get OnCollisionEnter. Each row gives the
        // target's health after that frame and whether the shot is still there.
        var hit = target == "Player" ? Player : Spawn("enemy", new Vector3(0, 1.5f, 0));
        var other = Spawn(shot, hit.transform.position);
        Play("1");
        Assert.Equal(health, hit.GetComponent<healthScript>().health);
        Assert.Equal(shotStays, other != null);
    }

    [Fact]
    public void RammingRemovesTheEnemyUncountedAndKillsThePlayerOnce()
    {
        var enemy = Spawn("enemy", Player.transform.position);
        Play("1");
        Assert.True(enemy == null);
        Play("10");
        Assert.True(Player == null);
        Assert.Equal(1, score.destroyed);
    }

    [Theory]
    [InlineData("Space", "PlayerBullet")]
    [InlineData("click 100 100", "PlayerBullet")]
    [InlineData("touch 700 300", "PlayerBullet")]
    [InlineData("W", "seeker")]
    [InlineData("mouse1", "seeker")]
    [InlineData("touch 100 300", "seeker")]
    public void EachControlFires(string line, string tag)
    {
        // A touch at x 700 fires bullets and one at x 100 fires missiles. Eleven frames cover one
        // gun interval.
        Play(line + " 11");
        Assert.NotEmpty(All(tag));
    }

    [Fact]
    public void MissileCooldownCountsOnlyWhileReleased()
    {
        // Holding W leaves seekerTime at 50. After 49 released frames, holding W fires nothing
        // more; one more released frame lets the next press fire.
        Play("W 60");
        Assert.Equal(50, playerPlaneControl.seekerTime);
        Play("49");
        Play("W 10");
        Assert.Single(All("seeker"));
        Play("1");
        Play("W");
        Assert.Equal(2, All("seeker").Length);
        Play("2");
        Assert.Single(All("seeker"));
    }

    [Theory]
    [InlineData("click 400 100", Game.Level)]
    [InlineData("click 400 500", Game.Menu)]
    public void DeathScreenButtonsReplayOrGoToTheMenu(string click, string level)
    {
        Die();
        // 186 frames of slow time bring up the death buttons. (400, 100) lies in Replay's top half
        // and (400, 500) in the menu's bottom half.
        Play("186");
        Play(click);
        Assert.Equal(level, Application.loadedLevelName);
    }

    [Fact]
    public void EscapeAfterDeathRestoresNormalTime()
    {
        Die();
        Play("6");
        Play("Escape");
        Assert.Equal(1, Time.timeScale);
    }
}
