/*
 * Plays a reward card intro. Each of three card images flips about the Y axis, showing its first
 * child at the halfway turn and hiding it on the way back. Then the cards swap places in a cycle a
 * random number of times. Start launches the flips and a delayed snapshot of the cards' anchored
 * positions. The first card's finished flip calls ShuffCards, which moves the cards from those
 * snapshots and re-snapshots them before each next round.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RewardPanel : SceneCtrl
{
    /// <summary>
    /// Holds the round count drawn when the first card's flip ends. It is static, so it is shared
    /// by every instance of this panel.
    /// </summary>
    private static int ShuffleCount = -1;
    GameObject CardImage1; 
    GameObject CardImage2;
    GameObject CardImage3;
    GameObject Cards;
    /// <summary>
    /// These are the slots the three cards occupy. They are first filled 0.5 seconds after Start
    /// and rewritten by ShuffCards after every round, so each round starts from where the last one
    /// left the cards.
    /// </summary>
    Vector2 CardImage1OrgPosition;
    Vector2 CardImage2OrgPosition;
    Vector2 CardImage3OrgPosition;
    public Canvas canvas;

    void Awake()
    {
        CardImage1 = Extensions.FindChild(gameObject, "CardImage1");
        CardImage2 = Extensions.FindChild(gameObject, "CardImage2");
        CardImage3 = Extensions.FindChild(gameObject, "CardImage3");
        Cards = Extensions.FindChild(gameObject, "Cards");
    }

    void Start()
    {
        // The snapshot is taken 0.5 seconds in, well before the four one-second flip steps end at
        // about 4 seconds, so ShuffCards finds the positions filled.
        TimerManager.AddDelayTimer("DelayUI", 0.5f, (args) => {
            Debug.Log("CardImage3OrgPosition:" + CardImage3.transform.GetComponent<RectTransform>().anchoredPosition);
            CardImage1OrgPosition = CardImage1.transform.GetComponent<RectTransform>().anchoredPosition;
            CardImage2OrgPosition = CardImage2.transform.GetComponent<RectTransform>().anchoredPosition;
            CardImage3OrgPosition = CardImage3.transform.GetComponent<RectTransform>().anchoredPosition;
        });
        // Each card turns to 90 degrees, shows child 0, goes on to 180, returns to 90, hides child
        // 0 and returns to 0, one second per step. All three chains run with the same timings, and
        // only this first card's chain starts the shuffle.
        CardImage1.transform.DOLocalRotate(new Vector3(0, 90, 0), 1).OnComplete(() =>
        {
            CardImage1.transform.GetChild(0).gameObject.SetActive(true);
            CardImage1.transform.DOLocalRotate(new Vector3(0, 180, 0), 1).OnComplete(() =>
            {
                CardImage1.transform.DOLocalRotate(new Vector3(0, 90, 0), 1).OnComplete(() =>
                {
                    CardImage1.transform.GetChild(0).gameObject.SetActive(false);
                    CardImage1.transform.DOLocalRotate(new Vector3(0, 0, 0), 1).OnComplete(() =>
                    {
                        // Range with int arguments excludes the upper bound, giving 3 to 9 rounds.
                        ShuffleCount = UnityEngine.Random.Range(3, 10);
                        ShuffCards(ShuffleCount);
                    });
                });
            });
        });
        CardImage2.transform.DOLocalRotate(new Vector3(0, 90, 0), 1).OnComplete(() =>
        {
            CardImage2.transform.GetChild(0).gameObject.SetActive(true);
            CardImage2.transform.DOLocalRotate(new Vector3(0, 180, 0), 1).OnComplete(() =>
            {
                CardImage2.transform.DOLocalRotate(new Vector3(0, 90, 0), 1).OnComplete(() =>
                {
                    CardImage2.transform.GetChild(0).gameObject.SetActive(false);
                    CardImage2.transform.DOLocalRotate(new Vector3(0, 0, 0), 1).OnComplete(() =>
                    {
                    });
                });
            });
        });

        CardImage3.transform.DOLocalRotate(new Vector3(0, 90, 0), 1).OnComplete(() =>
        {
            CardImage3.transform.GetChild(0).gameObject.SetActive(true);
            CardImage3.transform.DOLocalRotate(new Vector3(0, 180, 0), 1).OnComplete(() =>
            {
                CardImage3.transform.DOLocalRotate(new Vector3(0, 90, 0), 1).OnComplete(() =>
                {
                    CardImage3.transform.GetChild(0).gameObject.SetActive(false);
                    CardImage3.transform.DOLocalRotate(new Vector3(0, 0, 0), 1).OnComplete(() =>
                    {
                    });
                });
            });
        });

    }

    private void ShuffCards(int shuffleCount)
    {
        // The layout group is switched off so it does not reposition the cards while their
        // anchored positions are tweened.
        Cards.GetComponent<HorizontalLayoutGroup>().enabled = false;
        // One round moves card 1 to card 3's slot, card 2 to card 1's and card 3 to card 2's,
        // together over 0.2 seconds. The next round starts when card 3 lands. Three rounds return
        // every card to its start, so a count of 4 ends one step along the cycle.
        CardImage1.GetComponent<RectTransform>().DOAnchorPos(CardImage3OrgPosition, 0.2f).OnStart(() => {
            CardImage2.GetComponent<RectTransform>().DOAnchorPos(CardImage1OrgPosition, 0.2f);
            CardImage3.GetComponent<RectTransform>().DOAnchorPos(CardImage2OrgPosition, 0.2f).OnComplete(() => {
                CardImage1OrgPosition = CardImage1.transform.GetComponent<RectTransform>().anchoredPosition;
                CardImage2OrgPosition = CardImage2.transform.GetComponent<RectTransform>().anchoredPosition;
                CardImage3OrgPosition = CardImage3.transform.GetComponent<RectTransform>().anchoredPosition;
                if (--shuffleCount > 0) { 
                    ShuffCards(shuffleCount);
                }
            }); ;
        }).OnComplete(() => {

        });
    }
    #region MonoBehavior内部方法
    void Update()
    {
    }
    #endregion
}
