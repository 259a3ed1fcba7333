using Talvovik.EntitySystem;
using UnityEngine;

namespace BrareRix.Systems
{
    public class StagePlay
    {
        //Enum which store Game States.
        public enum GAME_STATES { PLAY = 0, PAUSE = 1, END = 2, NONE = -1 }
        //Enum which store Game Result.
        public enum GAME_RESULTS { WIN = 0, LOSE = 1, DRAW = -1 }
        // Current game state
        public static GAME_STATES gameState;
        // Current game result
        public static GAME_RESULTS gameResult;

        private static StageManager stageManager;
        
        //Delegate to notice onStageEnd.
        public delegate void StageEnd(GAME_RESULTS g);
        public static StageEnd onStageEnd;

        /// <summary>
        /// Start a stage.
        /// </summary>
        /// <param name="stage"></param>
        public static void Play (BrareRix.Classes.Stage stage)
        {
            stageManager = new StageManager();
            stageManager.Init(stage);
            gameState = GAME_STATES.PLAY;
            gameResult = GAME_RESULTS.DRAW;

            stageManager.onGameEnd+=EndedGame;
        }

        /// <summary>
        /// Pause the stage.
        /// </summary>

        public static void Pause ()
        {

        }

        /// <summary>
        /// Finish a stage.
        /// </summary>
        public static void EndedGame ()
        {
            stageManager.onGameEnd-=EndedGame;
            // Health at or below zero means a loss; any other ending counts as a win.
            if(stageManager.GetHero().GetHealth() <= 0) {gameResult = GAME_RESULTS.LOSE;}else{gameResult = GAME_RESULTS.WIN;}
            // The result is reported before the state turns END, so handlers still see the earlier
            // state.
            if (onStageEnd!=null) onStageEnd(gameResult);
            gameState = GAME_STATES.END;
        }
        
        /// <summary>
        /// Return the stageManager reference.
        /// </summary>
        public static StageManager GetStageManager()
        {
            return stageManager;
        }
    }
}
