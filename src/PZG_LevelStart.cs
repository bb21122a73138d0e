/*
 * Level root that starts itself, tells the gameplay UI when that UI exists, and on ending shows a
 * win through the gameplay UI or, failing that, the canvas controller.
 */
using UnityEngine;
public class PZG_LevelStart : PZG_Base
{
    public override void Start()
    {
        base.Start();
        // After an autoStart in base.Start this second call returns early, because the state is
        // already Start.
        PZG_Start();
        if(YaSingleMono<GammingUI>.Instance)
        {
            YaSingleMono<GammingUI>.Instance.StartGame();
        }
    }
    public override void PZG_End()
    {
        // Checked before base.PZG_End so the win is shown only once.
        if (gameState == GameState.End)
        {
            return;
        }
        base.PZG_End();
        print("win!");
        if(YaSingleMono<GammingUI>.Instance)
        {
            YaSingleMono<GammingUI>.Instance.ShowWin();
        }
        else if(YaSingleMono<CanvasController>.Instance)
        {
            YaSingleMono<CanvasController>.Instance.GameWin();
        }
    }
}
