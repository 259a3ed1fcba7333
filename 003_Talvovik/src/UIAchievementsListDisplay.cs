/*
 * Shows the publisher's achievements a page at a time in two columns. Start loads the badge array,
 * draws page 1 and then sets the page count and label. Each call to SetAchievementsPage replaces
 * the previous page's list object with a fresh instance and parents that page's badge objects to
 * it.
 */
using UnityEngine;
using BrareRix.Achievement;

public class UIAchievementsListDisplay : MonoBehaviour {
    public GameObject achievementsPrefab;
    public GameObject AchievementsList;
    public ScrollAreaScript scroller;
    public int lastPage = 4;
    public int currentPage;
    public int achievementsPerPage = 6;
    private GalviliaAchievementPublisher.BadgeProgress[] badges;
	// Use this for initialization
	void Start () {
		badges = GalviliaAchievementPublisher.Instance.Achievements;
        currentPage = 1;
        // Page 1 is drawn while lastPage still holds its inspector value, so the label written
        // here is overwritten once lastPage is computed below.
        this.SetAchievementsPage(currentPage);
        // Ceiling: 13 badges at 6 per page give 2.17, so 3 pages and the 13th badge is shown on a
        // page of its own.
        lastPage = (int)Mathf.Ceil((badges.Length / (float)achievementsPerPage));
        GameObject.Find("PageNumber").GetComponent<TextMesh>().text = "1/" + lastPage.ToString();
	}

	// Update is called once per frame
	void Update () {
	
	}
    public void SetAchievementsPage(int page)
    {
        GameObject.Find("PageNumber").GetComponent<TextMesh>().text = page.ToString() + "/" + lastPage.ToString();

        // Instantiate names the clone "AchievementsList(Clone)", so this finds the previous page's
        // list, and destroying it removes that page's badges with it.
        if (GameObject.Find("AchievementsList(Clone)") != null)
            Destroy(GameObject.Find("AchievementsList(Clone)"));

        GameObject achievementGo;
        GameObject achievementListGo = (GameObject)Instantiate(AchievementsList);
        int lineCount = 0;

        int iterationStart;

        if (page == 1)
        {
            iterationStart = 0;
        }
        else
        {
            // With the default of six per page, page n starts at badge 6·(n−1), so page 3 starts
            // at badge 12.
            iterationStart = (achievementsPerPage * (page - 1));
        }
        
        for (int i = iterationStart; i < badges.Length; i++)
        {                     

            // The column comes from the parity of the badge index, 35 units apart, and lineCount
            // moves the row down 10.5 units after each odd index. On page 2, badges 6 and 7 share
            // the first row and badges 8 and 9 the second.
            achievementGo = (GameObject)Instantiate(achievementsPrefab, new Vector3(achievementsPrefab.transform.position.x + i % 2 * 35, achievementsPrefab.transform.position.y - lineCount * 10.5f, achievementsPrefab.transform.position.z), achievementsPrefab.transform.rotation);
            achievementGo.transform.FindChild("Title").GetComponent<TextMesh>().text = TextManager.GetTranslatedText(badges[i].Badge.Name);
            achievementGo.transform.FindChild("TitleShadow").GetComponent<TextMesh>().text = TextManager.GetTranslatedText(badges[i].Badge.Name);
            
            GameObject iconGo = achievementGo.transform.FindChild("AchievementIcon").gameObject;

            // Encuentra si esta conseguido        
            if (badges[i].Progress >= 1f)
            {
                iconGo.renderer.materials[0].color = new Color(1, 1, 1, 1);
                iconGo.renderer.materials[1].mainTexture = TextureManager.GetTexture("Icons/AchievementsIcons/" + "IconAch" + badges[i].Badge.Name); // Setear lock o no
            }
            else
            {
                iconGo.renderer.materials[0].color = new Color(0.6f, 0.6f, 0.6f, 1);
                iconGo.renderer.materials[1].mainTexture = TextureManager.GetTexture("MainScreen/Icons/AchievementsScreenIcon"); // Setear lock o no
                iconGo.renderer.materials[1].color = new Color(0.6f, 0.6f, 0.6f, 0.6f);
            }
                      
            achievementGo.transform.FindChild("Description").GetComponent<TextMesh>().text = TextManager.WordWrap(TextManager.GetTranslatedText(badges[i].Badge.Name + "Description"), 18);
            achievementGo.transform.parent = achievementListGo.transform;


            if ((i % 2 >= 1))
            {
                lineCount++;
            }

            // Si el para for a los N primeros
            if (i >= iterationStart+achievementsPerPage-1)
            {
                return;
            }

        }

    }
}
