/*
 * A vertical scroll list. Rows are stacked under a ScrollArea child, and drags on a TouchArea
 * child move that child up and down. After release, Update applies a fading flick velocity and
 * eases any overscroll back into range. The offset lives in current, which is kept between 0 and
 * maxTop at rest and written to scrollable as its y position. size tracks the stacked row height;
 * AddRow, RemoveRow and Clear change it through resize, which recomputes maxTop, and
 * resizeBackground stretches the middle background to match.
 */
using UnityEngine;

public class ScrollAreaScript : MonoBehaviour
{
    /// <summary>
    /// Capacity of rows. AddRow silently ignores any row beyond this count.
    /// </summary>
    static int maxChilds = 50;

    /// <summary>
    /// Cap on flick speed in units per second, applied in onDrop in both directions.
    /// </summary>
    private float maxVelocity = 200f;
    /// <summary>
    /// Units per second at which an overscrolled list returns to its range.
    /// </summary>
    public float speed = 20f;

    public float ScrollWidth = 10.0f;
    public float ScrollHeight = 10.0f;
    public float MarginBottom = 1.0f;
    public float ScrollTopHeight = 1.0f;
    public float ScrollMiddleHeight = 1.0f;
    public float ScrollBottomHeight = 1.0f;
    /// <summary>
    /// How far a drag may pull the list past either end.
    /// </summary>
    public float outLimit = 18.0f;


    //min and max scrolling positions
    private float maxTop = -0.5f;

    /// <summary>
    /// Seconds for a flick's velocity to fall linearly to zero.
    /// </summary>
    private const float inertiaDuration = 1.0f;
    private Transform scrollable;
    

    /// <summary>
    /// Starts at -0.5, so the first added row is placed at y 0.5.
    /// </summary>
    private float size = -0.5f;

    private Transform[] rows = new Transform[maxChilds];

    private Transform ScrollBackground;
    private Transform ScrollBackgroundBottom;
    private Transform ScrollBackgroundTop;

    private MeshRenderer BackgroundMesh;
    private MeshRenderer BackgroundBottomMesh;
    private MeshRenderer BackgroundTopMesh;

    private Vector2 textScaleTop;
    private Vector2 textScaleMiddle;
    private Vector2 textScaleBottom;
    private bool textScalesRead;

    private InputBehaviour TouchArea;

    private bool scrolling;
    private float top;
    private float current;
    private float bottom;

    private float deltaY;
    private float deltaTime;
    private float moveTime;
    private float scrollVelocity;
    private float timeTouchPhaseEnded;

    private int rowCount = 0;

    void OnEnable()
    {
        // OnEnable must run before any row is added, since it finds the children that the row
        // methods use.
        TouchArea = transform.FindChild("TouchArea").GetComponent<InputBehaviour>();
        scrollable = transform.FindChild("ScrollArea");

        ScrollBackground = scrollable.FindChild("ScrollBackgroundMiddle");
        ScrollBackgroundTop = scrollable.FindChild("ScrollBackgroundTop");
        ScrollBackgroundBottom = scrollable.FindChild("ScrollBackgroundBottom");
        

        BackgroundMesh = ScrollBackground.FindChild("PlaneMesh").GetComponent<MeshRenderer>();
        BackgroundTopMesh = ScrollBackgroundTop.FindChild("PlaneMesh").GetComponent<MeshRenderer>();
        BackgroundBottomMesh = ScrollBackgroundBottom.FindChild("PlaneMesh").GetComponent<MeshRenderer>();

        if (scrollable != null)
        {
            // Each cap is half the height plus its own band, and the middle piece is the height
            // minus both bands. With ScrollHeight 10 and bands of 1, the caps are 6 tall and the
            // middle is 8.
            TouchArea.transform.localScale = new Vector3(ScrollWidth, ScrollHeight, 1f);

            ScrollBackgroundTop.localScale = new Vector3(ScrollWidth, ScrollHeight / 2 + ScrollTopHeight, 1f);
            ScrollBackground.localScale = new Vector3(ScrollWidth, ScrollHeight - ScrollTopHeight - ScrollBottomHeight, 1f);
            ScrollBackgroundBottom.localScale = new Vector3(ScrollWidth, ScrollHeight / 2 + ScrollBottomHeight, 1f);

            ScrollBackgroundTop.localPosition = new Vector3(0, ScrollHeight / 2, 0);
            ScrollBackground.localPosition = new Vector3(0, -ScrollTopHeight, 0);
            ScrollBackgroundBottom.localPosition = new Vector3(0, ScrollBottomHeight - Mathf.Max(size, ScrollHeight), 0);

            // The tiling is read once: after the first enable the materials hold the scaled one.
            if (!textScalesRead)
            {
                textScaleTop = BackgroundTopMesh.material.mainTextureScale;
                textScaleMiddle = BackgroundMesh.material.mainTextureScale;
                textScaleBottom = BackgroundBottomMesh.material.mainTextureScale;
                textScalesRead = true;
            }

            // Keeps the divisor in the tiling below at 1 or more.
            if (ScrollWidth < 1f) ScrollWidth = 1f;

            // Vertical tiling is the piece's height times its base tiling divided by the width. A
            // height of 6, base tiling 1 and width 10 give a tiling of 0.6.
            BackgroundTopMesh.material.mainTextureScale = new Vector2(textScaleTop.x, (ScrollHeight / 2 + ScrollTopHeight) * textScaleTop.y / ScrollWidth);
            BackgroundMesh.material.mainTextureScale = new Vector2(textScaleMiddle.x, (ScrollHeight - ScrollTopHeight - ScrollBottomHeight) * textScaleMiddle.y / ScrollWidth);
            BackgroundBottomMesh.material.mainTextureScale = new Vector2(textScaleBottom.x, (ScrollHeight / 2 + ScrollBottomHeight) * textScaleBottom.y / ScrollWidth);

            //Set limits
            top = scrollable.localPosition.y;
            current = top;
            // bottom is the visible height, taken from the touch area's y scale set above.
            bottom = TouchArea.transform.localScale.y;
            // The furthest scroll offset is the content height plus the bottom margin minus the
            // visible height, never below 0; the background follows the rows already added.
            maxTop = Mathf.Max(size + MarginBottom - bottom, 0);
            resizeBackground();

            //Initialize events
            TouchArea.onDown += onDown;
            // The handlers are added on every enable and removed in OnDisable, so they are never
            // doubled.
            TouchArea.onUp += onUp;
            TouchArea.onDrag += onDrag;
            TouchArea.onDrop += onDrop;
        }
    }

    

    private void resizeBackground()
    {

        // The middle piece never shrinks below the visible height. With size 14, ScrollHeight 10
        // and bands of 1, it is 12 tall and the bottom cap moves to y -13.
        float scrollBackgroundSize = Mathf.Max(size, ScrollHeight);

        ScrollBackground.localScale = new Vector3(ScrollWidth, (scrollBackgroundSize - ScrollTopHeight - ScrollBottomHeight), 1f);
        BackgroundMesh.material.mainTextureScale = new Vector2(textScaleMiddle.x, (scrollBackgroundSize - ScrollTopHeight - ScrollBottomHeight) * textScaleMiddle.y / ScrollWidth);

        ScrollBackgroundBottom.localPosition = new Vector3(0, ScrollBottomHeight - scrollBackgroundSize, 0);

    }

    void OnDisable()
    {
        TouchArea.onDown -= onDown;
        TouchArea.onUp -= onUp;
        TouchArea.onDrag -= onDrag;
        TouchArea.onDrop -= onDrop;
    }

    private void onDown(int button)
    {
        if (scrollable != null)
        {
            // A press stops any running flick and starts timing the next drag.
            scrolling = true;
            scrollVelocity = 0f;
            moveTime = Time.time;
        }
    }

    private void onUp(int button)
    {
        if (scrollable != null)
        {
            // Ending the gesture lets Update resume easing and inertia.
            scrolling = false;
        }
    }

    private void onDrag(int button, Vector3 deltaPos)
    {
        if (scrollable != null)
        {
            scrolling = true;
            deltaY = deltaPos.y;
            // A press sets moveTime, so a gesture's first drag is timed from its press; with no
            // press yet it is seeded here to avoid a huge first deltaTime.
            if (moveTime <= 0)
            {
                moveTime = Time.time;
            }
            deltaTime = Time.time - moveTime;
            moveTime = Time.time;

            // Outside 0 to maxTop a drag moves at half speed, so a drag of -2 from -1 gives -2.
            // The result is then clamped at outLimit beyond either end.
            if (current < 0 || current > maxTop)
            {
                current += deltaPos.y / 2;
                if (current < -outLimit) current =  -outLimit;
                if (current > maxTop + outLimit) current = maxTop + outLimit;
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

        // Velocity is the last drag step divided by the time since the step before it. A step of 1
        // over 0.02 s gives 50, while 5 over 0.01 s gives 500, which is capped at 200.
        if (Mathf.Abs(deltaY) > 0.1f && deltaTime > 0)
        {
            scrollVelocity = deltaY / deltaTime;
            // Flicks are capped both ways; a NaN speed becomes the upward maximum.
            if (float.IsNaN(scrollVelocity) || scrollVelocity > maxVelocity
            )
            {
                scrollVelocity = maxVelocity;
            }
            else if (scrollVelocity < -maxVelocity)
            {
                scrollVelocity = -maxVelocity;
            }
        }
        else
        {
            scrollVelocity = 0f;
        }
        // Start time of the inertia fade used by Update.
        timeTouchPhaseEnded = Time.time;
    }

    private void Update()
    {
        // Only runs while no drag is active. Overscroll is pulled back at speed units per second
        // and cancels any flick; otherwise a flick keeps moving the list.
        if (scrollable != null && !scrolling)
        {
            if (current < 0)
            {
                current += Time.deltaTime * speed;
                if (current > 0) current = 0;
                Vector3 pos = Vector3.up * current;
                // The transform is written only when no component is NaN, but current has already
                // been changed either way.
                if (!(float.IsNaN(pos.x) || float.IsNaN(pos.y) || float.IsNaN(pos.z)))
                {
                    scrollable.localPosition = Vector3.up * current;
                }
                scrollVelocity = 0f;
            }
            else if (current > maxTop)
            {
                current -= Time.deltaTime * speed;
                if (current < maxTop) current = maxTop;

                Vector3 pos = Vector3.up * current;
                if (!(float.IsNaN(pos.x) || float.IsNaN(pos.y) || float.IsNaN(pos.z)))
                {
                    scrollable.localPosition = Vector3.up * current;
                }
                scrollVelocity = 0f;
            }
            else if (scrollVelocity != 0)
            {
                // Lerp clamps t at 1. With scrollVelocity 100, the step is 50 units per second at
                // 0.5 s and zero from 1 s on, when the flick is cleared.
                float t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                float frameVelocity = Mathf.Lerp(scrollVelocity, 0f, t);
                current += frameVelocity * Time.deltaTime;

                Vector3 pos = Vector3.up * current;
                if (!(float.IsNaN(pos.x) || float.IsNaN(pos.y) || float.IsNaN(pos.z)))
                {
                    scrollable.localPosition = Vector3.up * current;
                }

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
        // maxTop is content height plus margin minus visible height, floored at 0. With size 14,
        // margin 1 and bottom 10, it is 5.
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
            // The row goes at y -size, directly under the rows already added, and keeps its x and
            // z.
            child.localPosition = new Vector3(child.localPosition.x, -size, child.localPosition.z );
            foreach (InputBehaviour b in child.GetComponentsInChildren<InputBehaviour>())
            {
                // Every InputBehaviour in the row gets the touch area as its parent; RemoveRow and
                // Clear set it back to null.
                b.parent = TouchArea;
            }
            // The row's y scale is taken as its height.
            resize(child.localScale.y);
            resizeBackground();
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
            // Each later row moves one slot down and up by the removed height, closing the gap.
            // Only the old last slot is left null.
            for (int j = i + 1; j < rowCount; j++)
            {
                rows[j - 1] = rows[j];
                Vector3 pos = rows[j].localPosition;
                pos.y += childHeight;
                rows[j].localPosition = pos;
                rows[j] = null;
            }
            // The removed row is detached from the list and returned to the caller.
            child.parent = null;

            foreach (InputBehaviour b in child.GetComponentsInChildren<InputBehaviour>())
            {
                b.parent = null;
            }


            rowCount--;
            resize(-childHeight);
            resizeBackground();
        }
        return child;
    }

    public void Clear()
    {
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
        // The offset goes back to the position read at enable.
        current = top;
        // Brings the size back to its starting -0.5.
        resize(-0.5f - size);
        resizeBackground();
        // A zero drag writes the reset offset to the transform; scrolling is then off again.
        onDrag(0, Vector3.zero);
        scrolling = false;
    }

}
