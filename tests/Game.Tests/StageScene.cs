/*
 * Builds in code the stage-scene objects that the stage scripts look up by name, and gives loops
 * that drive a running stage until monsters appear, every monster is dead, or the hero has died.
 * Build creates the counters, the hero, the message and effect prefabs, six power-up slots with
 * fast-reload buttons, the die dialog with its continue button, the touch area and the coin drop.
 * It adds InitBrareRixScript to the gameplay object and runs one frame. Child reuses an existing
 * child of the same name, so repeated calls share one object. Each loop stops at a frame or step
 * cap.
 */
using System;
using BrareRix.Classes;
using BrareRix.Systems;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>The few objects of the stage scene that the stage scripts look up, as the scene would hold them.</summary>
    public static class StageScene
    {
        /// <summary>
        /// The touch area sits at z = 1, while the buttons built here sit at z from -1 to -3.
        /// </summary>
        public static readonly Vector3 TouchAreaPosition = new Vector3(0, 0, 1);

        /// <summary>From the main screen's play button path to a running stage: one frame has run every Start.</summary>
        public static InitBrareRixScript Play()
        {
            GameObject.Find("PersistentObject").GetComponent<SceneManager>().StartScene("PowerUpSelectionScene");
            return Build();
        }

        public static InitBrareRixScript Build()
        {
            Host.TouchCamera(50f);

            foreach (string counter in new[] { "LifeText", "KillsText", "EnemiesLeftText", "CoinsText" })
            {
                new GameObject(counter).AddComponent<UICounter>();
            }
            foreach (string icon in new[] { "Kills", "Life", "Coins", "EnemiesLeft", "Background" })
            {
                new GameObject(icon).AddComponent<MeshRenderer>();
            }
            GameObject front = new GameObject("FrontImage");
            front.AddComponent<MeshRenderer>().materials = Materials(2);
            front.AddComponent<MovingTextures>().enabled = false;

            GameObject hero = new GameObject("Hero");
            hero.AddComponent<MeshRenderer>();
            hero.AddComponent<AudioSource>();
            hero.AddComponent<SoundPlayer>();
            hero.AddComponent<HeroState>();

            GameObject messages = new GameObject("MessageManager");
            GameObject message = EngineHost.Prefab("MessageDuration");
            message.AddComponent<UIMessageGalviLia>();
            Child(message, "MessageText").AddComponent<UIMessage>();
            Child(message, "MessageText").AddComponent<TextMesh>();
            // This prefab is what the shield test later finds as MessageDuration(Clone).
            messages.AddComponent<UIMessageManager>().messagePrefabList.Add(message);

            GameObject effects = new GameObject("Effects");
            UIEffectsDisplay display = effects.AddComponent<UIEffectsDisplay>();
            display.Hero = hero;
            // One effect prefab for each power-up and evolution name, plus Base. Each gets the
            // same key-frame animation and a Hit child.
            foreach (string name in new[] { "Base", "Fireball", "Fireball2", "Shield", "Heal", "Heal2", "Slow", "WrathOfGod", "DivineRage" })
            {
                GameObject effect = EngineHost.Prefab(name);
                Animate(effect);
                Child(effect, "Hit");
                display.EffectList.Add(effect);
            }
            // The restart effect is a child of Effects and is switched off before its animation
            // and ContinueGameLogic are added.
            GameObject restart = Child(effects, "WrathOfGodRestartGame");
            restart.active = false;
            Animate(restart);
            restart.AddComponent<ContinueGameLogic>();

            GameObject gameplay = new GameObject("Gameplay");
            GameObject powerUps = new GameObject("PowerUps");
            for (int i = 0; i < 6; i++)
            {
                // Six slots 12 units apart, from x = -30 to 30 at y = -40, each with a fast-reload
                // button 6 units above it.
                GameObject slot = Host.Button("Slot" + i, new Vector3(-30 + 12 * i, -40, -1));
                slot.transform.parent = powerUps.transform;
                slot.transform.localScale = new Vector3(5, 5, 1);
                slot.renderer.materials = Materials(3);
                GameObject reload = Host.Button("CoinsFastReload", new Vector3(-30 + 12 * i, -34, -2));
                reload.transform.parent = slot.transform;
                reload.AddComponent<FastReloadButtonBehaviour>();
                Child(reload, "CoinsTextShadow").AddComponent<TextMesh>();
                PowerUpButtonBehaviour button = slot.AddComponent<PowerUpButtonBehaviour>();
                button.GamePlay = gameplay;
                button.slider = Child(slot, "Slider");
                button.frontImage = Child(slot, "FrontImage");
            }

            GameObject dieDialog = new GameObject("DieDialog");
            // The continue button at (0, 10), under DieDialog/Buttons, is what the continue test
            // taps. The dialog is switched off here, and UntilDead waits for it to come back on.
            GameObject continueButton = Host.Button("ContinueButton", new Vector3(0, 10, -3));
            continueButton.transform.parent = Child(dieDialog, "Buttons").transform;
            continueButton.renderer.materials = Materials(1);
            continueButton.AddComponent<ContinueButtonBehaviour>().popUpComprar = BuyCoinsPopUp();
            Child(Child(continueButton, "Coins"), "CoinsTextShadow").AddComponent<TextMesh>();
            dieDialog.SetActiveRecursively(false);
            // InitBrareRixScript goes on the same gameplay object that every power-up button holds
            // as GamePlay.
            InitBrareRixScript init = gameplay.AddComponent<InitBrareRixScript>();
            init.DieDialog = dieDialog;

            GameObject touchArea = new GameObject("TouchArea");
            touchArea.transform.position = TouchAreaPosition;
            touchArea.transform.localScale = new Vector3(200, 200, 1);
            touchArea.AddComponent<BoxCollider>();
            touchArea.AddComponent<InputBehaviour>();
            touchArea.AddComponent<PositionDetectionBehaviour>();

            GameObject coin = EngineHost.Prefab("Coin");
            coin.transform.position = new Vector3(0, 0, -1);
            coin.transform.localScale = new Vector3(3, 3, 1);
            coin.AddComponent<BoxCollider>();
            coin.AddComponent<MeshRenderer>();
            coin.AddComponent<AudioSource>();
            coin.AddComponent<SoundPlayer>();
            coin.AddComponent<InputBehaviour>();
            coin.AddComponent<PickDropBehaviour>();
            // DropManager is given the coin prefab with its collider, input and pick-up behaviour
            // already added.
            new GameObject("Drops").AddComponent<DropManager>().coinsDrop = coin;

            EngineHost.RunFrame(Host.Frame);
            return init;
        }

        /// <summary>The buy-coins pop-up prefab that a short purchase instantiates.</summary>
        public static GameObject BuyCoinsPopUp()
        {
            return EngineHost.Prefab("BuyCoinsPopUp");
        }

        public static GameObject Child(GameObject parent, string name)
        {
            // An existing child is returned as it is. For example, both MessageText calls in Build
            // add their components to the same child.
            Transform existing = parent.transform.FindChild(name);
            if (existing != null) return existing.gameObject;
            GameObject child = new GameObject(name);
            child.transform.parent = parent.transform;
            child.transform.localPosition = Vector3.zero;
            return child;
        }

        /// <summary>A one-second key-frame animation of 12 frames, as the effects play.</summary>
        private static void Animate(GameObject effect)
        {
            effect.AddComponent<MeshRenderer>().materials = Materials(1);
            KeyFrameAnimation animation = effect.AddComponent<KeyFrameAnimation>();
            // Twelve columns in a single row, with 12 frames played once at 12 frames a second.
            animation.numeroColumnas = animation.numeroFrames = 12;
            animation.numeroFilas = animation.numeroRepeticiones = 1;
            animation.velocidadAnimacion = 12f;
        }

        public static Material[] Materials(int count)
        {
            Material[] materials = new Material[count];
            // Each material is made with a null shader. Callers choose the count because scripts
            // index into the array; MovingTextures, for example, reads materials[1].
            for (int i = 0; i < count; i++) materials[i] = new Material((Shader)null);
            return materials;
        }

        /// <summary>Runs frames until the first wave has spawned.</summary>
        public static void UntilMonsters(StageManager manager)
        {
            // Gives up after 600 frames even if no wave has come, so callers still need the
            // monster list to be non-empty.
            for (int i = 0; i < 600 && manager.GetMonsterList().Count == 0; i++) EngineHost.RunFrame(Host.Frame);
        }

        /// <summary>Taps where monsters are, wave after wave, until the stage has ended.</summary>
        public static void KillAll(StageManager manager)
        {
            // Each step either runs one frame while no monster is out, or taps the first monster
            // in the list. The loop ends when the stage scene is no longer loaded or after 20000
            // steps.
            for (int i = 0; i < 20000 && Application.loadedLevelName == "GameSceneWithBrareRix"; i++)
            {
                if (manager.GetMonsterList().Count == 0)
                {
                    EngineHost.RunFrame(Host.Frame);
                    continue;
                }
                Monster monster = manager.GetMonsterList()[0];
                Host.Tap(new Vector3(monster.position.x, monster.position.y, 0));
            }
        }

        /// <summary>Runs frames until the hero has died and the die dialog shows.</summary>
        public static void UntilDead(InitBrareRixScript init)
        {
            // Stops as soon as the die dialog is active, or after 3000 frames.
            for (int i = 0; i < 3000 && !init.DieDialog.active; i++) EngineHost.RunFrame(Host.Frame);
        }
    }
}
