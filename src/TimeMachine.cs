using UnityEngine;

/// <summary>
/// Debug control: the up and down arrows change game speed in steps of 0.2.
/// </summary>
public class TimeMachine : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            Time.timeScale += 0.2f;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow))
        {
            // There is no lower bound here; Unity rejects a negative timeScale, so speed only goes
            // as low as 0 (paused).
            Time.timeScale -= 0.2f;
        }
	}
}
