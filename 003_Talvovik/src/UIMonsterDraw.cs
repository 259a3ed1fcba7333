/*
 * Batches the monsters of each type into one combined mesh and draws it with that type's material.
 * Init builds, per type index, a material, a source mesh read from an instantiated prefab, and a
 * pool of maxMonstersNumber CombineInstance slots that point at that mesh. Draw writes each
 * monster's world matrix into the next free slot of its type. Then, for every type with at least
 * one monster, it combines the filled slots, draws the result and resets the count. Init must run
 * before Draw, because Draw uses the arrays Init allocates.
 */
using UnityEngine;
using System.Collections.Generic;
using BrareRix.Classes;
using BrareRix.Systems;

public class UIMonsterDraw
{
    private Vector3 meshPosition = Vector3.zero;
    private Quaternion meshQuaternion = Quaternion.identity;

    /// <summary>
    /// Indexed [type][slot], with one pool of maxMonstersNumber slots per type; only slots 0 to
    /// count-1 of a type are combined.
    /// </summary>
    private CombineInstance[][] combineInstance;
    private Mesh[] finalSubMesh;
    private Material[] monsterMaterial;
    private Mesh[] monsterMesh;
    /// <summary>
    /// Number of slots filled in the current Draw call, per type. Draw increments it while filling
    /// and sets it back to 0 after drawing that type, so it is 0 between calls.
    /// </summary>
    private int[] sameTypeMonstersNumber;
    private int monsterTypesNumber;
    private int maxMonstersNumber;

    /// <summary>
    /// Scratch fields that Draw reuses; they hold no state between calls.
    /// </summary>
    private CombineInstance[] ci;
    private Monster monster;

    public void Init(int _maxMonstersNumber, WaveManager waveManager)
    {
		maxMonstersNumber = _maxMonstersNumber;
        monsterTypesNumber = waveManager.GetMonsterTypesNumber();

        combineInstance = new CombineInstance[monsterTypesNumber][];
        finalSubMesh = new Mesh[monsterTypesNumber];
        monsterMaterial = new Material[monsterTypesNumber];
        monsterMesh = new Mesh[monsterTypesNumber];
        sameTypeMonstersNumber = new int[monsterTypesNumber];

        for (int i = 0; i < monsterTypesNumber; i++)
        {
			//Combine instance initialization
            combineInstance[i] = new CombineInstance[maxMonstersNumber];
            finalSubMesh[i] = new Mesh();
			BrareRix.Classes.MonsterType monsterType = waveManager.GetMonsterTypeFromTranslatedId(i);
			//mesh and material initialization
            monsterMaterial[i] = new Material(Resources.Load("Shaders/Somian") as Shader);
            monsterMaterial[i].mainTexture = TextureManager.GetTexture("GameScreen/Characters/Monsters/" + monsterType.monsterMaterial);
			//mesh load
			GameObject meshPrefab = Resources.Load("Mesh/" + monsterType.monsterMesh) as GameObject;
			// The prefab is instantiated only to read its MeshFilter mesh, and the instance is
			// destroyed right after.
			GameObject tempObject = (GameObject) Object.Instantiate(meshPrefab);
            monsterMesh[i] = tempObject.GetComponent<MeshFilter>().mesh;
            Object.Destroy(tempObject);
			//number to 0
            sameTypeMonstersNumber[i] = 0;
			//combine instance initialization
            for (int j = 0; j < maxMonstersNumber; j++)
            {
                // Every slot starts with the type's mesh and an identity matrix; Draw only ever
                // overwrites the transform.
                combineInstance[i][j] = new CombineInstance();
                combineInstance[i][j].mesh = monsterMesh[i];
                combineInstance[i][j].transform = Matrix4x4.identity;
            }
        }
    }

    public void Draw(List<Monster> monsterList)
    {
        for (int i = 0; i < monsterList.Count; i++)
        {
            monster = monsterList[i];
            // monster.monsterType is used directly as the type index, so it must lie in 0 to
            // monsterTypesNumber-1. More than maxMonstersNumber monsters of one type in a single
            // call would index past the pool and throw IndexOutOfRangeException.
            combineInstance[monster.monsterType][sameTypeMonstersNumber[monster.monsterType]].transform = monster.worldMatrix;
            sameTypeMonstersNumber[monster.monsterType] = sameTypeMonstersNumber[monster.monsterType] + 1;
        }

        for (int i = 0; i < monsterTypesNumber; i++)
        {
            if (sameTypeMonstersNumber[i] > 0)
            {
                // CombineMeshes uses every entry of the array it gets, so only the filled prefix
                // is copied out; the pool slots past the count still hold matrices from earlier
                // calls.
                ci = new CombineInstance[sameTypeMonstersNumber[i]];
                System.Array.Copy(combineInstance[i], 0, ci, 0, sameTypeMonstersNumber[i]);
                finalSubMesh[i].CombineMeshes(ci);
                // Each type gets its own depth: type 0 sits at z 0, type 1 at -0.5 and type 3 at
                // -1.5.
                meshPosition.z = ((float)-i) / 2;
                // Graphics.DrawMesh queues the mesh for the current frame only, so monsters stay
                // visible only while Draw keeps being called.
                Graphics.DrawMesh(finalSubMesh[i], meshPosition, meshQuaternion, monsterMaterial[i], 0);
                //number to 0
                sameTypeMonstersNumber[i] = 0;
            }
		}
    }
}
