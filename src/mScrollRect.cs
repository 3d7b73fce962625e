/*
 * Snaps a horizontal ScrollRect to whole pages, one page per child of its content. PointUp arms a
 * check in Update that waits until the drag slows below 150 units per second and then calls
 * CheckPage. PointDown cancels that check and any running snap tween. CheckPage rounds to the
 * nearest page, with a small velocity nudge, and tweens the normalized position to that page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
public class mScrollRect : MonoBehaviour
{
    private UnityEngine.UI.ScrollRect mSR;
    //页数
    private int Page;
    //现在是第几页
    private int CurrentPage;
    //每一页的偏移量
    private float Offset { get { return 1f / (2 * (Page - 1)); } }
    //两页相差的偏移量
    private float PageOffset { get { return 1f / (Page - 1); } }
    private bool bo_checkSR;
    //动画
    DG.Tweening.Tweener mTweener;

    private void Awake()
    {
        mSR = GetComponent<UnityEngine.UI.ScrollRect>();

        // The page count is read once in Awake, so children added later are not counted. The
        // offset math needs at least two pages.
        Page = mSR.content.childCount;
        Debug.Log("PageCount:" + Page);
    }

    // Use this for initialization
    void Start()
    {

    }

    //重置页面到当前页
    void OnEnable()
    {
        mSR.enabled = false;
        // Restores the last page when the panel is re-enabled. For 5 pages, the page spacing is
        // 0.25, so page 2 sits at position 0.5.
        mSR.horizontalNormalizedPosition = CurrentPage * PageOffset;
        mSR.enabled = true;
    }

    public void PointDown()
    {
        mTweener.Kill();
        bo_checkSR = false;
    }

    public void PointUp()
    {
        bo_checkSR = true;
    }


    private void Update()
    {
        // Snapping waits until the inertial scroll is slow, and the flag is cleared so that
        // CheckPage runs once per release.
        if (bo_checkSR && Mathf.Abs(mSR.velocity.x) < 150)
        {
            bo_checkSR = false;
            CheckPage();
            mSR.velocity = Vector2.zero;
        }

    }

    /// <summary>
    /// 检查并对齐到目标页
    /// </summary>
    public void CheckPage()
    {
        //下一页和上一页的偏移量比较
        float pos = mSR.horizontalNormalizedPosition;
        float velocity = mSR.velocity.x;
        mSR.velocity = Vector2.zero;
        // Offset is half a page, so halving the half-page index with odd values rounded up gives
        // the nearest page. For 5 pages, position 0.30 → 2.4 → 2 → page 1, and position 0.40 → 3.2
        // → 3 → 4 → page 2.
        int page = (int)(pos / Offset);
        page = page % 2 != 0 ? page + 1 : page;
        int targetPage = page / 2;
        if (targetPage == CurrentPage)
        {
            // When rounding keeps the current page, a leftover velocity above 5 in the drag
            // direction moves the target one page that way.
            if (velocity < -5 && pos > CurrentPage * PageOffset)
            {
                targetPage = CurrentPage + 1;
            }
            else if (velocity > 5 && pos < CurrentPage * PageOffset)
            {
                targetPage = CurrentPage - 1;
            }
        }
        //限制:不能超出边界
        targetPage = Mathf.Clamp(targetPage, 0, Page - 1);


        // The tween animates a local copy of the position and writes it into the ScrollRect on
        // each update. CurrentPage is committed when the tween starts.
        mTweener = DOTween.To(() => pos, x => pos = x, targetPage * PageOffset, 0.15f)
          .OnStart(() =>
          {
              CurrentPage = targetPage;
              Debug.Log("CurrentPage:" + CurrentPage);
          })
          .OnUpdate(() =>
          {
              mSR.horizontalNormalizedPosition = pos;
          });
    }
}
