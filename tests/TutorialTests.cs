/*
 * Walks the first-play tutorial from the welcome dialog through the move, airstrike, refill,
 * instruction and complete dialogs. After each step it checks which dialog and arrow show, whether
 * the game is paused, and which power buttons take taps. Each wait lands just past a step's delay,
 * so these waits encode the tutorial's timing. A second test marks the tutorial shown first and
 * checks that it turns itself off.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : Play
{
	static bool Tappable(string button)
	{
		// A button counts as tappable when its collider is enabled.
		return Find(button).collider.enabled;
	}

	[Fact]
	public void TutorialRunsItsWholeChain()
	{
		Start("wait 0.5", "tap Play_Btn", "wait 0.1");
		Assert.True(Find("WelcomeDialog").activeSelf);
		// 2.9 s after continuing, the scene is gameplay but the move dialog has not appeared; 0.2
		// s more brings it, so it opens between 2.9 and 3.1 s.
		Run("tap WelcomeContinue", "wait 2.9");
		Assert.Equal(Constants.Android_Scene.GAMEPLAY, Constants.Current_Scene);
		Assert.False(Find("MoveDialog").activeSelf);
		Run("wait 0.2");
		Assert.True(Find("MoveDialog").activeSelf);
		Assert.True(Methods.isPaused());
		Assert.DoesNotContain(new[] { "Airstrike_Btn", "Invulnerable_Btn", "Mines_Btn", "HealthUp_Btn", "Refill_Btn" }, Tappable);

		// Movement is disabled by hand so the test can show that TouchContinue enables it again.
		Find("Player").GetComponent<ControlScript>().isMovementDisabled = true;
		Run("tap TouchContinue");
		Assert.False(Find("Player").GetComponent<ControlScript>().isMovementDisabled);
		Assert.False(Methods.isPaused());
		Run("wait 10.1");
		Assert.True(Find("AirstrikeDialog").activeSelf);
		Assert.True(Methods.isPaused());

		Run("tap AirstrikeContinue");
		float x = Find("AirstrikeArrow").transform.position.x;
		// While the airstrike step waits, a tap on another power button is refused with a log
		// line, and the arrow's x changes within 0.1 s.
		Assert.Contains("Mines_Btn is off", Run("wait 0.1", "tap Mines_Btn"));
		Assert.NotEqual(x, Find("AirstrikeArrow").transform.position.x);
		Assert.True(Methods.isPaused());

		Run("tap Airstrike_Btn");
		Assert.True(Find("A_Explosion").activeSelf);
		Assert.False(Methods.isPaused());
		Assert.False(Find("AirstrikeArrow").activeSelf);
		Run("wait 8.1");
		Assert.True(Find("RefillDialog").activeSelf);
		Assert.True(Tappable("Refill_Btn"));

		Run("tap RefillContinue");
		Assert.True(Find("RefillArrow").activeSelf);
		Run("tap Refill_Btn");
		Assert.False(Methods.isPaused());
		Assert.False(Find("RefillArrow").activeSelf);
		Run("wait 5.1");
		Assert.True(Find("InstructionDialog").activeSelf);
		Assert.True(Find("InstructionArrow").activeSelf);
		Assert.True(Methods.isPaused());

		Run("tap RogerThat", "wait 3.1");
		Assert.True(Find("CompleteDialog").activeSelf);
		// The shown flag is already saved when the complete dialog appears, before
		// TutorialContinue is tapped.
		Assert.True(PreferenceManager.getGameTutorialShowin());
		Run("tap TutorialContinue");
		Assert.All(new[] { "Airstrike_Btn", "Invulnerable_Btn", "Mines_Btn", "HealthUp_Btn", "Refill_Btn" }, b => Assert.True(Tappable(b)));
		Assert.False(Methods.isPaused());

		// After completion, using airstrike and refill and waiting 9 s brings back neither dialog
		// and does not pause the game.
		Run("tap Airstrike_Btn", "tap Refill_Btn", "wait 9");
		Assert.False(Find("RefillDialog").activeSelf);
		Assert.False(Find("InstructionDialog").activeSelf);
		Assert.False(Methods.isPaused());
	}

	[Fact]
	public void ShownTutorialTurnsItselfOff()
	{
		// Marking the tutorial shown before Start turns it off from the first play.
		PreferenceManager.setGameTutorialShown();
		Start("wait 0.5", "tap Play_Btn", "wait 0.1");
		Assert.False(Find("Tutorial").activeSelf);
		Run("tap Airstrike_Btn", "tap Refill_Btn", "wait 9");
		Assert.False(Find("RefillDialog").activeSelf);
		Assert.False(Find("InstructionDialog").activeSelf);
		Assert.False(Methods.isPaused());
	}
}
