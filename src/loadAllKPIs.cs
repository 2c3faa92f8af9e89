/*
 * Sends a fixed list of design event names once at start, passing fixed names and per-level names
 * to GA.API.Design.NewEvent.
 */
using UnityEngine;

public class loadAllKPIs : MonoBehaviour
{	
	private void Start()
	{
        Debug.Log(">>> Starting KPI upload");

        GA.API.Design.NewEvent("iap:zen:interest");
        GA.API.Design.NewEvent("iap:zen:purchased");

        GA.API.Design.NewEvent("game:tutorial:started");
        GA.API.Design.NewEvent("game:tutorial:ended");

        // Levels 0 through 34, five events each, so 175 level events besides the 13 fixed ones.
        for (int i = 0; i < 35; i++) {
            fireGameEvents(i);
        }

        GA.API.Design.NewEvent("social:fb:invite");
        GA.API.Design.NewEvent("social:fb:post");

        GA.API.Design.NewEvent("social:review:initialized");

        GA.API.Design.NewEvent("social:lb:viewed");
        GA.API.Design.NewEvent("social:lb:scoreAdded");

        GA.API.Design.NewEvent("social:about:viewed");
        GA.API.Design.NewEvent("social:about:visitMore");
        GA.API.Design.NewEvent("social:about:visitMusic");
        GA.API.Design.NewEvent("social:about:visitWeb");
		
	}

    private void fireGameEvents(int ivLevel)
    {
        Debug.Log(">>> Starting KPI level "+ivLevel+" upload");

        // Names follow game:level_N:state, for example level 3 gives game:level_3:started through
        // game:level_3:quit.
        GA.API.Design.NewEvent("game:level_"+ivLevel+":started");
        GA.API.Design.NewEvent("game:level_" + ivLevel + ":over");
        GA.API.Design.NewEvent("game:level_" + ivLevel + ":won");
        GA.API.Design.NewEvent("game:level_" + ivLevel + ":retry");
        GA.API.Design.NewEvent("game:level_" + ivLevel + ":quit");

    }
	
	private void Update()
	{
	}
}
