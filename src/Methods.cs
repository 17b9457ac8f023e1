/*
 * Static helpers for random numbers, list shuffling, sound playback and pause state. Pausing sets
 * both GAME_TIMESCALE and Time.timeScale. Coroutines yield on _sync so they wait out a pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Methods {
	public static float GAME_TIMESCALE = 1;

	public static bool isSoundEnabled = true;

	public static int getRandomNumber(int pRange)
	{
		return Random.Range( 0, pRange );
	}

	/// <summary>
	/// The upper bound is exclusive: getRandomNumber(3, 7) returns 3, 4, 5 or 6.
	/// </summary>
	public static int getRandomNumber(int pMin, int pMax)
	{
		int range = pMax - pMin;
		return pMin + UnityEngine.Random.Range( 0, range );
	}

	/// <summary>
	/// Fisher–Yates shuffle in place: each pass swaps slot n with a random slot from 0 to n.
	/// </summary>
	public static void Shuffle(List<GameObject> list)  
	{
		System.Random random = new System.Random();
		int n = list.Count;
		while (n > 1) {
			n--;
			int k = random.Next(n + 1);  
			GameObject value = list [k];  
			list [k] = list [n];  
			list [n] = value;
		}
	}
	
	/// <summary>
	/// Returning null makes the caller's yield wait one frame. An inactive object cannot start a
	/// coroutine, so it also gets null.
	/// </summary>
	public static Coroutine _sync( MonoBehaviour onBehaviour )
	{
		if ( GAME_TIMESCALE == 1 )  // the game will work @ normal speed...doesn't wait 
		{
			return null;
		}
		
		if ( onBehaviour.gameObject.activeSelf == false )
		{
			return null;
		}
		
		return ( onBehaviour.StartCoroutine( PauseRoutine() ) );
	}

	/// <summary>
	/// Polls until GAME_TIMESCALE is back to 1, then waits for the end of that frame.
	/// </summary>
	public static IEnumerator PauseRoutine ()
	{
		while ( GAME_TIMESCALE != 1 )
		{
			yield return new WaitForFixedUpdate();
		}
		
		yield return new WaitForEndOfFrame();
	}



	public static bool isPausedVar;

	public static bool isPaused()
	{
		return isPausedVar;
	}
	
    /// <summary>
    /// Calling this while already paused changes nothing and returns true.
    /// </summary>
    public static bool pauseGame()
    {
        if(!isPausedVar)
        {
			isPausedVar = true;
            GAME_TIMESCALE = 0f;
            Time.timeScale = GAME_TIMESCALE;            
        }
                
        return isPausedVar;
    }
	
		
    public static bool resumeGame()
    {	
	    if(isPausedVar)
	    {
			isPausedVar = false;
	        GAME_TIMESCALE = 1f;
	        Time.timeScale = GAME_TIMESCALE;	        
	    }
        return isPausedVar;						
    }

    public static float getAngle(Vector2 destVect, Vector2 startVect)
    {
        float dx = destVect.x - startVect.x;
        float dy = destVect.y - startVect.y;
        return Mathf.Atan2(dy,dx);
    }

    public static float Sign(float number)
    {
        // Unlike Mathf.Sign, this returns 0 for zero.
        return ((number < 0) ? -1 : ((number > 0) ? 1 : 0));
    }
    

	public static void UpdateText(tk2dTextMesh txt, string txtStr)
	{
		txt.text = txtStr;
		txt.Commit();
	}
		
	
	public static void playSound( AudioSource sound )
	{
		if ( sound == null )
		{
			return;
		}
		
		if ( Methods.isSoundEnabled )
		{
			sound.Play();
		}
	}
	
	
	public static void stopSound( AudioSource sound )
	{
		if ( sound == null )
		{
			return;
		}
		sound.Stop();
	}

}
