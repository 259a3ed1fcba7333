using UnityEngine;
using Talvovik.EntitySystem;
using BrareRix.Components;
using BrareRix.Classes;

namespace BrareRix.Systems
{
    public class GameLogic
    {
        /// <summary>
        /// Not assigned by the methods shown; LaunchGame takes its stage as a parameter, which
        /// shadows this field.
        /// </summary>
        public static Stage currentStage;

        /// <summary>
        /// Preparamos la partida poniendo en marcha todos los datos necesarios.
        /// Despues llamariamos a LaunchGame para iniciar partida.
        /// </summary>
        public static Stage PrepareGame ()
        {
            StagePlay.onStageEnd+= OnStageEnd;
            //Cogemos los datos del jugador
            StateLogic.LoadStats();
            //Cogemos los datos de la fase.
            return StageLogic.GenerateStage(StateLogic.GetStage());

        } 

        public static StageManager LaunchGame (Stage currentStage)
        {
            // Coins and power-ups are read again at launch, overwriting what GenerateStage set.
            currentStage.heroCoins = StageLogic.SetHeroCoins();
            currentStage.stagePowerUps = StageLogic.SetStagePowerUps();
            StagePlay.Play(currentStage);
            return StagePlay.GetStageManager();
        } 

        /// <summary>
        /// Este wrapper unicamente guarda los datos del jugador.
        /// </summary>
        /// <param name="gResults"></param>
        public static void OnStageEnd (StagePlay.GAME_RESULTS gResults)
        {
            // Unsubscribes first so a later PrepareGame does not leave two handlers attached.
            StagePlay.onStageEnd-= OnStageEnd;
            if(gResults == StagePlay.GAME_RESULTS.WIN)
            {
                // The level is bumped before saving so the stored level is the next one to play; a
                // lost stage saves nothing.
                StateLogic.NextStage();
                StateLogic.SaveStats(StagePlay.GetStageManager().GetHero());
            }
        }
    }
}
