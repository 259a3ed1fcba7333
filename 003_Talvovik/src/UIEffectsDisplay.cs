/*
 * Plays power-up visual effects from pools of ready-made instances. Init builds one pool per
 * effect ID, with index 0 for the Base effect and 1 to powerUpsNumber named through intToName,
 * each pool holding sameTimeEffectsNumber inactive clones, and subscribes PlayEffect to the
 * power-up manager's activation event. PlayEffect picks a position from the effect name, and
 * ActivateMultiEffect takes the next clone in round-robin order. A clone goes back to its pool by
 * being deactivated when its animation ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEffectsDisplay : MonoBehaviour
{
    public GameObject Hero;
    public List<GameObject> EffectList;
    private GameObject[][] effectsArray;
    private int[] effectsArrayIDs;

    private int powerUpsNumber;
    private int sameTimeEffectsNumber;

    private Dictionary <string, int> fromStringToIntEffect;

    private BrareRix.Systems.PowerUpManager powerUpManager;

    public void Init(int _powerUpsNumber, int _sameTimeEffectsNumber, Dictionary <string, int> nameToInt, Dictionary <int, string> intToName)
    {
        this.powerUpsNumber = _powerUpsNumber;
        this.sameTimeEffectsNumber = _sameTimeEffectsNumber;
        
        // One extra slot, because index 0 holds the Base effect and power-up IDs run from 1 to
        // powerUpsNumber.
        this.effectsArray = new GameObject[this.powerUpsNumber+1][];
        this.effectsArrayIDs = new int[this.powerUpsNumber + 1];

        for (int i = 0; i < this.powerUpsNumber + 1; i++)
        {
            this.effectsArrayIDs[i] = 0;
        }

        this.effectsArray[0] = new GameObject[this.sameTimeEffectsNumber];

        for (int i = 0; i < this.sameTimeEffectsNumber; i++)
        {
            this.effectsArray[0][i] = InstanciateGameObject("Base");
        }

        for (int i = 1; i < this.powerUpsNumber+1; i++)
        {
            this.effectsArray[i] = new GameObject[this.sameTimeEffectsNumber];

            for (int j = 0; j < this.sameTimeEffectsNumber; j++)
            {
                this.effectsArray[i][j] = InstanciateGameObject(intToName[i]);
            }
        }

        this.fromStringToIntEffect = nameToInt;

        this.powerUpManager = GameObject.Find ("Gameplay").GetComponent <InitBrareRixScript>().manager.GetPowerUpManager();
        this.powerUpManager.onPowerUpActivated += PlayEffect;
    }

    public void PlayEffect(string effectName, Vector3 position)
    {
        Vector3 basePosition = position;
        Vector3[] multiEffects = null;
        
        // The checks run in order, so a name matching more than one keyword takes its position
        // from the last match. Shield sits at the hero's z minus 1.7, Heal 0.2 right of the hero
        // at z minus 0.5, and Slow at a fixed point regardless of the event position.
        if (effectName.Contains ("Shield"))
        {
            basePosition = Hero.transform.position - new Vector3(0, 0, 1.7f);
        }

        if (effectName.Contains("Heal"))
        {
            basePosition = Hero.transform.position - new Vector3(-0.2f, 0, +0.5f);
        }

        if (effectName.Contains("Slow"))
        {
            basePosition = new Vector3(0, 0, -10);
        }

        // These effects sit at the origin and move their first child to the event position
        // instead.
        if (effectName.Contains("DivineRage") || effectName.Contains("WrathOfGod"))
        {
            basePosition = Vector3.zero;
            multiEffects = new Vector3[1];
            multiEffects[0] = position;
        }
        
        ActivateMultiEffect(effectName, basePosition, multiEffects);
    }

    GameObject ActivateMultiEffect (string effectName, Vector3 baseEffectPosition, Vector3[] multiEffects)
    {
        // The effect name must be a key of the map passed to Init, or the dictionary lookup
        // throws.
        int effectID = this.fromStringToIntEffect[effectName];
        GameObject baseEffect = this.effectsArray[effectID][this.effectsArrayIDs[effectID]];
        
        baseEffect.transform.position = baseEffectPosition;
        baseEffect.SetActiveRecursively(true);
        // Round-robin cursor: with three instances it goes 0, 1, 2, 0, so a fourth activation
        // reuses the first instance even if it is still playing.
        this.effectsArrayIDs[effectID] = (this.effectsArrayIDs[effectID] + 1) % this.sameTimeEffectsNumber;

        if (multiEffects != null)
        {
            // Child i is placed at multiEffects[i], so the effect needs at least as many children
            // as positions.
            for (int i = 0; i < multiEffects.Length; i++)
            {
                Transform child = baseEffect.transform.GetChild(i);
                child.parent = null;
                child.position = multiEffects[i];
                child.parent = baseEffect.transform;
            }
        }

        return baseEffect;
    }

    GameObject InstanciateGameObject(string effectName)
    {
        GameObject effect = null;
        
        // With no break, the last prefab with a matching name is used; with none, null is returned
        // and stored in the pool.
        for (int i = 0; i < EffectList.Count; i++)
        {
            if (EffectList[i].name == effectName)
            {
                effect = (GameObject)Instantiate(EffectList[i]);
            }
        }

        if (effect != null)
        {
            effect.GetComponent<KeyFrameAnimation>().onAnimationEnded +=new KeyFrameAnimation.AnimationEnded(DestroyGameObject);
            effect.transform.parent = GameObject.Find("Effects").transform;
            effect.SetActiveRecursively(false);
        }

        return effect;
    }

    /// <summary>
    /// Only deactivates, so the instance stays in its pool for reuse.
    /// </summary>
    public void DestroyGameObject (GameObject go)
    {
        go.SetActiveRecursively(false);
    }
}
