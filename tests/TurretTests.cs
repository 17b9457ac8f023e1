/*
 * Covers the Turret scene, where a click turns the turret toward the pointer and fires a bullet
 * drawn from a pool, and the space key, which rewrites screenshot.png. It also covers the Methods
 * helpers for random ranges, shuffling, angles, signs, text, sound and pausing. The helper checks
 * run before Start, and the pausing checks after it, because those need the menu's objects.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class TurretTests : Play
{
	[Fact]
	public void TurretTurnsToThePointerAndFiresPooledBullets()
	{
		Start("wait 0.5", "load Turret", "click 600 240");
		Transform turret = Find("Turret").transform;
		// Right after the click the turret has only partly turned, so forward.x lies between its
		// start and the pointer direction.
		Assert.InRange(turret.forward.x, 0.01f, 0.9f);
		Assert.Single(Active("Bullet"));
		Run("wait 0.3");
		Assert.True(turret.forward.x > 0.99f);
		GameObject bullet = Active("Bullet")[0];
		Assert.True(Vector3.Distance(bullet.transform.position, turret.position) > 5);
		Run("wait 0.3");
		// About 0.6 s after firing the bullet is gone and exactly one explosion is active.
		Assert.Empty(Active("Bullet"));
		Assert.Single(Active("Explosion"));
		Run("wait 0.5", "click 600 240");
		Assert.Empty(Active("Explosion"));
		// The next shot reuses the same bullet object rather than creating a new one.
		Assert.Same(bullet, Active("Bullet")[0]);
	}

	[Fact]
	public void SpaceWritesTheScreenshotAgain()
	{
		File.Delete("screenshot.png");
		Start("wait 0.5", "key space");
		Assert.Equal(0x89, File.ReadAllBytes("screenshot.png")[0]);
		// Overwriting the file with text means the next check passes only if space writes the file
		// again.
		File.WriteAllText("screenshot.png", "old");
		Run("key space");
		Assert.Equal(0x89, File.ReadAllBytes("screenshot.png")[0]);
	}

	[Fact]
	public void MethodsHelpersKeepTheirRules()
	{
		for (int i = 0; i < 50; i++)
		{
			// Over 50 draws, the one-argument form stays within 0 to n-1 and the two-argument form
			// within its lower bound to one below its upper bound.
			Assert.InRange(Methods.getRandomNumber(3), 0, 2);
			Assert.InRange(Methods.getRandomNumber(3, 7), 3, 6);
		}
		var list = new List<GameObject> { new GameObject("a"), new GameObject("b"), new GameObject("c") };
		var shuffled = new List<GameObject>(list);
		Methods.Shuffle(shuffled);
		Assert.Equal(new HashSet<GameObject>(list), new HashSet<GameObject>(shuffled));
		// Two points that differ only by +2 in y give a right angle, π/2, to four places.
		Assert.Equal(System.MathF.PI / 2, Methods.getAngle(new Vector2(1, 3), new Vector2(1, 1)), 4);
		Assert.Equal(new float[] { -1, 0, 1 }, new[] { Methods.Sign(-2), Methods.Sign(0), Methods.Sign(5) });

		tk2dTextMesh text = list[0].AddComponent<tk2dTextMesh>();
		Methods.UpdateText(text, "12");
		Assert.Equal("12", text.text);
		AudioSource sound = list[0].AddComponent<AudioSource>();
		Methods.isSoundEnabled = false;
		Methods.playSound(sound);
		Assert.False(sound.isPlaying);
		Methods.isSoundEnabled = true;
		Methods.playSound(sound);
		Assert.True(sound.isPlaying);
		// Null sources are passed to show that both sound helpers accept them without throwing.
		Methods.playSound(null);
		Methods.stopSound(null);

		Start("wait 0.5");
		MonoBehaviour menu = Find("MainMenu").GetComponent<MainMenu>();
		// _sync returns null before the pause and a value after it. pauseGame returns true with
		// timeScale 0, and resumeGame returns false and restores timeScale 1.
		Assert.Null(Methods._sync(menu));
		Assert.True(Methods.pauseGame());
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Methods._sync(menu));
		Assert.False(Methods.resumeGame());
		Assert.Equal(1, Time.timeScale);
	}
}
