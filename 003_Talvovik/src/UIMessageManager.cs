using UnityEngine;
using System.Collections.Generic;

public class UIMessageManager : MonoBehaviour {

    public List<GameObject> messagePrefabList;

    private List<GameObject> messageList;

    public float MessageHeight;

	// Use this for initialization
	void Start () {
        this.messageList = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void AddMessage(GameObject gameObject)
    {
        gameObject.transform.parent = this.gameObject.transform;
        this.messageList.Add(gameObject);
        UpdateMessagePositions();
    }

    public GameObject CreateMessage(string prefabName, string messageText, float elapsedTime, bool showTimer)
    {
        // Places new messages below ten message heights plus one per existing message.
        return CreateMessage (prefabName, messageText, elapsedTime, showTimer, new Vector3(0, -MessageHeight * 10 - MessageHeight * this.messageList.Count, 0));
    }

    public GameObject CreateMessage(string prefabName, string messageText, float elapsedTime, bool showTimer, Vector3 position)
    {
        GameObject go1 = null;
        
        for (int i = 0; i < this.messagePrefabList.Count; i++)
        {
            if (this.messagePrefabList[i].name == prefabName)
            {
                go1 = this.messagePrefabList[i];
                break;
            }
        }

        if (go1 == null)
        {
            return null;
        }

        GameObject go2 = (GameObject) Instantiate(go1);

        go2.transform.position = position;
        
        go2.GetComponent<UIMessageGalviLia>().SetText(messageText);
        go2.GetComponent<UIMessageGalviLia>().SetTimer(elapsedTime, showTimer);
        // Expiry removes the message through this manager.
        go2.GetComponent<UIMessageGalviLia>().onTimerExpire +=new UIMessageGalviLia.OnTimerExpire(RemoveMessage);

        return go2;
    }

    /// <summary>
    /// Removes it from the list at once so positions can be recomputed in the same frame.
    /// </summary>
    public void RemoveMessage(GameObject gameObject)
    {
        Destroy(gameObject);
        this.messageList.Remove(gameObject);
        UpdateMessagePositions();
    }

    public void UpdateMessagePositions()
    {
        for (int i = 0; i < this.messageList.Count; i++)
        {
            // Stacks messages downward: index 0 at -MessageHeight, index 1 at twice that, and so
            // on.
            this.messageList[i].transform.localPosition = new Vector3(0, -this.MessageHeight - this.MessageHeight* i, 0);
        }
    }
}
