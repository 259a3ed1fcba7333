/*
 * A scroll list whose own transform is the moved content. Rows are stacked under it, drags on its
 * TouchArea child move it, and Update applies a fading flick or pulls overscroll back into range.
 * Awake caches the touch area and the renderers of the three inspector-assigned background pieces,
 * so that OnEnable can subscribe before Start runs. Start sizes the backgrounds and sets the first
 * limits; after that, AddRow, RemoveRow and Clear move maxTop through resize.
 */
using UnityEngine;

public class ScrollAreaScriptOld : MonoBehaviour
{
    /// <summary>
    /// Capacity of rows. AddRow ignores any row beyond this count.
    /// </summary>
    static int maxChilds = 25;

    public float speed = 20f;

    public float ScrollWidth = 10.0f;
    public float ScrollHeight = 10.0f;
    public float MarginBottom = 1.0f;
    public float ScrollTopHeight = 1.0f;
    public float ScrollMiddleHeight = 1.0f;
    public float ScrollBottomHeight = 1.0f;


    /// <summary>
    /// Seconds for a flick's velocity to fall linearly to zero.
    /// </summary>
    private const float inertiaDuration = 1f;
    private Transform scrollable;
    /// <summary>
    /// The three background pieces must be assigned before Awake reads their renderers.
    /// </summary>
    public Transform ScrollBackground;
    public Transform ScrollBackgroundBottom;
    public Transform ScrollBackgroundTop;

    private MeshRenderer BackgroundMesh;
    private MeshRenderer BackgroundBottomMesh;
    private MeshRenderer BackgroundTopMesh;

    private Vector2 textScaleTop;
    private Vector2 textScaleMiddle;
    private Vector2 textScaleBottom;

    private InputBehaviour TouchArea;

    private bool scrolling;
    private float top;
    private float maxTop;
    private float current;
    private float bottom;
    /// <summary>
    /// Starts at 0, so the first row sits at y 0.
    /// </summary>
    private float size;
    private float deltaY;
    private float deltaTime;
    private float moveTime;
    private float scrollVelocity;
    private float timeTouchPhaseEnded;

    private int rowCount = 0;


    private Transform[] rows = new Transform[maxChilds];

    // Use this for initialization
    void Awake()
    {   
        // The guard keeps these lookups to a single run.
        if (scrollable == null)
        {
            TouchArea = transform.FindChild("TouchArea").GetComponent<InputBehaviour>();
            scrollable = transform;
            BackgroundMesh = ScrollBackground.GetComponent<MeshRenderer>();
            BackgroundTopMesh = ScrollBackgroundTop.GetComponent<MeshRenderer>();
            BackgroundBottomMesh = ScrollBackgroundBottom.GetComponent<MeshRenderer>();
        }
    }
    void Start()
    {
        if (scrollable != null)
        {
            TouchArea.transform.localScale = new Vector3(ScrollWidth, ScrollHeight, 1f);
            
            // Each cap is half the height plus its band, and the middle is the height minus both
            // bands. With ScrollHeight 10 and bands of 1, the sizes are 6, 8 and 6.
            ScrollBackgroundTop.localScale = new Vector3(ScrollWidth, ScrollHeight/2+ScrollTopHeight, 1f);
            ScrollBackground.localScale = new Vector3(ScrollWidth, ScrollHeight-ScrollTopHeight-ScrollBottomHeight, 1f);
            ScrollBackgroundBottom.localScale = new Vector3(ScrollWidth, ScrollHeight / 2 + ScrollBottomHeight, 1f);

            ScrollBackgroundTop.localPosition = new Vector3(0, ScrollHeight/2, 0);
            ScrollBackground.localPosition = new Vector3(0, -ScrollTopHeight, 0);
            ScrollBackgroundBottom.localPosition = new Vector3(0, ScrollBottomHeight - Mathf.Max(size, ScrollHeight), 0);


            //Set limits
            top = scrollable.localPosition.y;
            current = top;
            bottom = TouchArea.transform.localScale.y;
            // This first limit comes from the middle piece's height: 8 + 1 - 10 is below 0, so it
            // is 0. The first resize replaces it with the row-based value.
            maxTop = Mathf.Max(ScrollBackground.localScale.y + MarginBottom - bottom, 0);
        }
    }

    private void resizeBackground() {
        
        float scrollBackgroundSize = Mathf.Max(size, ScrollHeight);

        ScrollBackground.localScale = new Vector3(ScrollWidth, (scrollBackgroundSize - ScrollTopHeight - ScrollBottomHeight),1f);
        BackgroundMesh.material.mainTextureScale = new Vector2(textScaleMiddle.x ,(scrollBackgroundSize - ScrollTopHeight - ScrollBottomHeight) * textScaleMiddle.y / ScrollWidth);

        ScrollBackgroundBottom.localPosition = new Vector3(0, ScrollBottomHeight - scrollBackgroundSize, 0);
    }


    void OnEnable()
    {
        // Only drag and drop are hooked, so moveTime carries over from the last drag of the
        // previous gesture.
        TouchArea.onDrag += onDrag;
        TouchArea.onDrop += onDrop;
    }

    void OnDisable()
    {
        TouchArea.onDrag -= onDrag;
        TouchArea.onDrop -= onDrop;
    }

    private void onDrag(int button, Vector3 deltaPos)
    {
        if (scrollable != null)
        {
            scrolling = true;
            deltaY = deltaPos.y;
            // moveTime is seeded only while it is still 0, before the first drag ever seen.
            if (moveTime == 0)
            {
                moveTime = Time.time;
            }
            deltaTime = Time.time - moveTime;
            moveTime = Time.time;

            // Outside 0 to maxTop a drag moves at half speed, with no limit on how far it goes.
            if (current < 0 || current > maxTop)
            {
                current += deltaPos.y / 2;
            }
            else
            {
                current += deltaPos.y;
            }

            scrollable.localPosition = Vector3.up * current;
        }
    }

    private void onDrop(int button, GameObject target)
    {
        scrolling = false;

        // Below the threshold the release has no inertia.
        if (Mathf.Abs(deltaY) > 0.1 && deltaTime > 0)
        {
            // A step of 1 over 0.02 s gives a velocity of 50, used as it is.
            scrollVelocity = deltaY / deltaTime;
        }
        else
        {
            scrollVelocity = 0f;
        }
        timeTouchPhaseEnded = Time.time;
    }

    private void Update()
    {
        if (scrollable != null && !scrolling)
        {
            // Only runs while no drag is active. Overscroll is eased back at speed units per
            // second and clears the flick; otherwise the flick keeps moving the list.
            if (current < 0)
            {
                current += Time.deltaTime * speed;
                if (current > 0) current = 0;
                scrollable.localPosition = Vector3.up * current;
                scrollVelocity = 0f;
            }
            else if (current > maxTop)
            {
                current -= Time.deltaTime * speed;
                if (current < maxTop) current = maxTop;
                scrollable.localPosition = Vector3.up * current;
                scrollVelocity = 0f;
            }
            else if (scrollVelocity != 0)
            {
                // Lerp clamps t at 1. With velocity 100, the step is 50 units per second at 0.5 s,
                // and the flick clears at 1 s.
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0f, t);
                current += frameVelocity * Time.deltaTime;
                scrollable.localPosition = Vector3.up * current;

                if (t >= 1.0f)
                {
                    scrollVelocity = 0f;
                }
            }

        }
    }

    //adjust the height to be able to scroll the list
    private void resize(float delta)
    {
        size += delta;
        // maxTop is content height plus margin minus visible height, floored at 0. Size 14, margin
        // 1 and bottom 10 give 5.
        maxTop = Mathf.Max(size + MarginBottom - bottom, 0);
    }

    //To add a row specify which one should be added (child)
    //the row is appended at the end of the list
    public void AddRow(Transform child)
    {
        if (rowCount < maxChilds)
        {
            rows[rowCount] = child;
            child.parent = scrollable;
            // Each row goes at y -size, so with heights of 2 the rows land at 0, -2, -4.
            child.localPosition = Vector3.down * size;

            foreach (InputBehaviour b in child.GetComponentsInChildren<InputBehaviour>())
            {
                // Every InputBehaviour in the row gets the touch area as its parent until the row
                // is removed or cleared.
                b.parent = TouchArea;
            }

            resize(child.localScale.y);
            rowCount++;
        }
    }

    public Transform RemoveRow(Transform t)
    {
        for (int i = 0; i < rowCount; i++)
        {
            // Returns null when t is not one of the rows.
            if (t == rows[i]) return RemoveRow(i);
        }
        return null;
    }
    public Transform RemoveRow(int i)
    {
        Transform child = null;

        // An index at or past rowCount changes nothing and returns null.
        if (i < rowCount)
        {
            child = rows[i];
            float childHeight = child.localScale.y;
            // Later rows move one slot down and up by the removed height, leaving only the old
            // last slot null.
            for (int j = i + 1; j < rowCount; j++)
            {
                rows[j - 1] = rows[j];
                Vector3 pos = rows[j].localPosition;
                pos.y += childHeight;
                rows[j].localPosition = pos;
                rows[j] = null;
            }
            child.parent = null;

            foreach (InputBehaviour b in child.GetComponentsInChildren<InputBehaviour>())
            {
                b.parent = null;
            }


            rowCount--;
            resize(-childHeight);
        }
        return child;
    }

    public void Clear() {
        for (int i = 0; i < rowCount; i++)
        {
			rows[i].parent = null;
            foreach (InputBehaviour b in rows[i].GetComponentsInChildren<InputBehaviour>())
            {
                b.parent = null;
            }
            rows[i] = null;
        }
        rowCount = 0;
        current = top;
        // Brings size back to its starting 0 and recomputes maxTop.
        resize(-size);
        // A zero drag writes the reset offset to the transform; scrolling is then off again.
        onDrag(0, Vector3.zero);
        scrolling = false;
    }

}
