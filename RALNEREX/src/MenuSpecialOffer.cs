/*
 * Builds a horizontal carousel of shop offers: one card for each available special offer, then at
 * most one level pack and one tier pack, with one indicator dot per card. LoadOfferUI rebuilds the
 * cards and dots and resets the scroll state when the component is enabled with catalog data
 * present, when the catalog update completes, or when a card's countdown runs out. Update advances
 * the carousel on a timer and the drag handlers step it either way. Both rely on currScrollIndex,
 * numOffers and scrollOffsetX, which LoadOfferUI must set first. A repeating once-per-second
 * invoke counts down the time shown on each timed card.
 */
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MenuSpecialOffer : MonoBehaviour
{
    public static MenuSpecialOffer instance;

    public GameObject 	    viewPort;
    public GameObject 	    content;
    public GameObject 	    contentNumberOffers;
    public ScrollRect 	    scrollRect;

    public UICommonComp     specialOffer;
    public Sprite           bgLevelPack;
    public Sprite           bgTierPack;
    public Image            imgDot;
    public Color            colorDotNormal;
    public Color            colorDotDisable;

    /// <summary>
    /// Seconds without a drag before Update moves to the next card; OnDrag restarts this wait.
    /// </summary>
    [SerializeField]
    private float           timeDelayToScroll;
    /// <summary>
    /// Index of the card in view, kept equal to the highlighted dot and wrapped between 0 and
    /// numOffers - 1.
    /// </summary>
    private int             currScrollIndex;
    private int             prevScrollIndex;
    private int             numOffers;
    /// <summary>
    /// Normalized scroll distance between neighbouring cards: with 4 cards it is 1/3, so card 2
    /// sits at about 0.667.
    /// </summary>
    private float           scrollOffsetX;
    private float           curTimeAutoScroll;
    /// <summary>
    /// Screen x of the first touch when a drag begins; OnEndDrag compares it with lastTouchPosX to
    /// pick a direction.
    /// </summary>
    private float           touchPosX;
    private float           lastTouchPosX;

    /// <summary>
    /// True while a scroll tween runs; OnEndDrag ignores drags until the tween's completion
    /// callback clears it.
    /// </summary>
    private bool            isScrolling = false;

    /// <summary>
    /// Card moved to the far end of the list while wrapping forward. It is assigned only while
    /// null, so it keeps the transform first filled by LoadOfferUI.
    /// </summary>
    private Transform       firstChild;
    /// <summary>
    /// Card at the last filled slot, moved to the front while wrapping backward.
    /// </summary>
    private Transform       lastChild;

    #region init

    void Awake()
    {
        instance = this;

        // The template card stays hidden; cards made from it are switched on one by one in
        // LoadOfferUI.
        specialOffer.gameObject.SetActive(false);
        // Subscribed in Awake and removed in OnDestroy, so a catalog update rebuilds the carousel
        // even while the menu is disabled.
        ADDataManager.OnUpdateCatalogItemCompleted += OnUpdateCatalogCompleted;
    }

    void OnEnable()
    {
        MS_NewSpecialOffer.AddedNewSpecialOffer += AddedNewSpecialOffer;

        if (ADDataManager.catalogItems != null)
        {
            LoadOfferUI();
        }
    }

    void OnDisable()
    {
        MS_NewSpecialOffer.AddedNewSpecialOffer -= AddedNewSpecialOffer;

        // Stops the per-second countdown; LoadOfferUI starts it again on the next enable.
        CancelInvoke();
        curTimeAutoScroll = 0;
    }

    void OnDestroy()
    {
        ADDataManager.OnUpdateCatalogItemCompleted -= OnUpdateCatalogCompleted;
    }

    void Update()
    {
        // Auto-scroll only runs when there is more than one card to cycle through.
        if (numOffers > 1)
        {
            curTimeAutoScroll += Time.deltaTime;
            if (curTimeAutoScroll >= timeDelayToScroll)
            {
                curTimeAutoScroll = 0;               
                DoScrollNext();
            }
        }
    }

    #endregion

    #region Functions

    /// <summary>
    /// Per-card data kept in UICommonComp.parameters: the offer id, the seconds left on its
    /// countdown, and isLevelPack, which exempts a card from the countdown.
    /// </summary>
    public class OfferParam
    {
        public string id;
        public int timeLeft;
        public bool isLevelPack;
    }

    /// <summary>
    /// Reuses the existing children of content by position and creates new cards from the template
    /// only when it runs out, so repeated calls do not grow the list. Cards are filled in a fixed
    /// order (special offers, level pack, tier pack), so countCurrSpecialOffer is also the next
    /// free slot.
    /// </summary>
    private void LoadOfferUI()
    {
        // Only a first guess; the card-count check further down sets viewport visibility again.
        viewPort.SetActive(SGPlayersManager.PlayerMe.HasAnyItemOffer());

        int countCurrSpecialOffer = 0;
        var SpecialOffers = SGPlayersManager.PlayerMe.GetAvaiableSpecialOffers();
        if (SpecialOffers != null && SpecialOffers.Count > 0)
        {
            foreach (var kvp in SpecialOffers)
            {
                UICommonComp comp = null;
                if (countCurrSpecialOffer < this.content.transform.childCount)
                {
                    comp = this.content.transform.GetChild(countCurrSpecialOffer).GetComponent<UICommonComp>();
                }
                else
                {
                    GameObject itemUI = SGGameObjectUtils.LoadGameObject(this.content.transform , this.specialOffer.gameObject);
                    comp = itemUI.GetComponent<UICommonComp>();
                }

                if (firstChild == null)
                {
                    firstChild = comp.transform;
                }

                // timeLeft starts from the seconds stored as the dictionary value and is
                // decremented by InvokeTickPerSec.
                comp.parameters = new OfferParam() { id = kvp.Key.ItemId, timeLeft = kvp.Value, isLevelPack = false }; ;

                comp.lbTitle.text = kvp.Key.Description;
                comp.lbValue.text = string.Format("{0}: {1}", I2.Loc.ScriptLocalization.SHOP_END_IN, Utils.GetStringTimeByTotalSeconds(kvp.Value));

                // The callback shows the raw image when a texture comes back and hides it when the
                // result is null.
                ManualSingletonMono<SGResourceManager>.Instance.LoadTextureByImageUrl(kvp.Key.ItemImageUrl, (Texture tex) =>
                {
                    if(tex != null)
                    {
                        comp.rawImage.texture = tex;
                        comp.rawImage.gameObject.SetActive(true);                        
                    }
                    else
                    {
                        comp.rawImage.gameObject.SetActive(false);
                    }                    
                });

                // Every card opens the shop at toggle index 1, whatever kind of offer it holds.
                comp.OnSelectComp += delegate(UICommonComp obj)
                {
                    OnShowShopSpecialOfferUI(1);
                };

                comp.gameObject.SetActive(true);

                countCurrSpecialOffer++;
            }
        }

        ConfigLevelPackRecord levelPack = SGPlayersManager.PlayerMe.GetAvaiableLevelPack();

        if (levelPack != null)
        {
            UICommonComp comp = null;
            if (countCurrSpecialOffer < this.content.transform.childCount)
            {
                comp = this.content.transform.GetChild(countCurrSpecialOffer).GetComponent<UICommonComp>();
            }
            else
            {
                GameObject itemUI = SGGameObjectUtils.LoadGameObject(this.content.transform, this.specialOffer.gameObject);
                comp = itemUI.GetComponent<UICommonComp>();
            }

            if (firstChild == null)
            {
                firstChild = comp.transform;
            }

            // timeLeft 0 with isLevelPack true keeps this card out of the countdown, so its label
            // keeps "--".
            comp.parameters = new OfferParam() { id = levelPack.ToString() , timeLeft = 0 , isLevelPack = true }; ;

            comp.lbTitle.text = string.Format("Level {0} Special Pack"  , levelPack.levelRequired);
            comp.lbValue.text = string.Format("{0}: {1}", I2.Loc.ScriptLocalization.SHOP_END_IN, "--");

            comp.rawImage.texture = bgLevelPack.texture;

            comp.OnSelectComp += delegate(UICommonComp obj)
            {
                OnShowShopSpecialOfferUI(1);
            };

            comp.gameObject.SetActive(true);

            countCurrSpecialOffer++;            
        }

        PFUserTierPack tierPack = SGPlayersManager.PlayerMe.GetAvaiableTierPack();

        if (tierPack != null)
        {
            UICommonComp comp = null;
            if (countCurrSpecialOffer < this.content.transform.childCount)
            {
                comp = this.content.transform.GetChild(countCurrSpecialOffer).GetComponent<UICommonComp>();
            }
            else
            {
                GameObject itemUI = SGGameObjectUtils.LoadGameObject(this.content.transform, this.specialOffer.gameObject);
                comp = itemUI.GetComponent<UICommonComp>();
            }

            if (firstChild == null)
            {
                firstChild = comp.transform;
            }

            // Remaining seconds until tierPack.t, measured from the server clock, so the countdown
            // starts from the server's time.
            int timeLeft = Utils.GetTimeSpanByTotalSeconds(GlobalTimer.timeServer, tierPack.t);

            comp.parameters = new OfferParam() { id = tierPack.tier.ToString(), timeLeft = timeLeft, isLevelPack = false };

            ConfigTierPackRecord configTierPack = SGConfigManager.configTierPack.GetConfigByTier(tierPack.tier);

            if (configTierPack != null)
            {
                comp.lbTitle.text = configTierPack.title;
            }

            comp.lbValue.text = string.Format("{0}: {1}", I2.Loc.ScriptLocalization.SHOP_END_IN, Utils.GetStringTimeByTimeSpan(GlobalTimer.timeServer, tierPack.t));

            comp.rawImage.texture = bgTierPack.texture;

            comp.OnSelectComp += delegate(UICommonComp obj)
            {
                OnShowShopSpecialOfferUI(1);
            };

            comp.gameObject.SetActive(true);

            countCurrSpecialOffer++;
        }

        // Dots are reused the same way as cards. Only the first is highlighted, because the scroll
        // position is reset to card 0 below.
        int countDot = 0;
        for(int i = 0; i < countCurrSpecialOffer; i++)
        {
            Image img = null;
            if (i < this.contentNumberOffers.transform.childCount)
            {
                img = this.contentNumberOffers.transform.GetChild(i).GetComponent<Image>();
            }
            else
            {
                GameObject dotUI = SGGameObjectUtils.LoadGameObject(this.contentNumberOffers.transform, this.imgDot.gameObject);
                img = dotUI.GetComponent<Image>();
            }

            img.color = (i == 0 ? colorDotNormal : colorDotDisable);

            img.gameObject.SetActive(true);

            countDot++;
        }

        // Dots past the card count are hidden rather than removed.
        for(int i = countDot; i < this.contentNumberOffers.transform.childCount; i++)
        {
            this.contentNumberOffers.transform.GetChild(i).gameObject.SetActive(false);
        }

        // Leftover cards from a previous, longer list are hidden; InvokeTickPerSec skips inactive
        // children.
        for(int i = countCurrSpecialOffer; i < this.content.transform.childCount; i++)
        {
            this.content.transform.GetChild(i).gameObject.SetActive(false);
        }

        this.numOffers = countCurrSpecialOffer;
        this.viewPort.SetActive(numOffers > 0);
        // The dot row only appears when there is more than one card to scroll between.
        this.contentNumberOffers.SetActive(numOffers > 1);

        if(numOffers > 0)
        {
            lastChild = this.content.transform.GetChild(numOffers - 1);

            // Cancelling first keeps reloads, including those started from the tick itself, from
            // stacking several repeating ticks.
            CancelInvoke();            
            InvokeRepeating("InvokeTickPerSec", 1f, 1f);
        }
        
        this.scrollRect.horizontalNormalizedPosition = 0;

        currScrollIndex = prevScrollIndex = 0;
        if (numOffers > 1)
        {
            // With 3 cards this is 0.5, so the cards sit at 0, 0.5 and 1. With zero or one card
            // the scroll methods wrap back to the same index and do nothing, so no offset is
            // needed.
            scrollOffsetX = 1f / (numOffers - 1);
        }
    }

    public void OnBeginDrag()
    {
        if (Input.touchCount > 0)
        {
            touchPosX = Input.GetTouch(0).position.x;
        }
    }

    /// <summary>
    /// Restarting the auto-scroll wait keeps the timer from moving the carousel while the user
    /// drags.
    /// </summary>
    public void OnDrag()
    {
        curTimeAutoScroll = 0;

        if (Input.touchCount > 0)
        {
            lastTouchPosX = Input.GetTouch(0).position.x;
        }
    }

    public void OnEndDrag()
    {
        if(isScrolling)
        {
            return;
        }

        // A positive difference means the finger moved right, so the previous card is shown; zero
        // or a leftward move goes to the next card.
        float dir = lastTouchPosX - touchPosX;

        if (dir > 0)
        {
            DoScrollPrev();
        }
        else
        {
            DoScrollNext();
        }
    }

    /// <summary>
    /// Wrapping forward from the last card: with 3 cards at index 2 (position 1), the first card is
    /// moved to the end (B, C, A). Lowering the position by 0.5 keeps C in view. The tween to 1
    /// then slides A in. On completion A goes back to the front and the position resets to 0, which
    /// shows A in the same place.
    /// </summary>
    private void DoScrollNext()
    {
        prevScrollIndex = currScrollIndex;
        currScrollIndex++;

        bool isEndScroll = currScrollIndex >= numOffers;
        if (isEndScroll)
        {
            currScrollIndex = 0;
        }

        if (prevScrollIndex != currScrollIndex)
        {
            SetColorDot(prevScrollIndex, colorDotDisable);
            SetColorDot(currScrollIndex, colorDotNormal);

            if (isEndScroll)
            {
                firstChild.SetSiblingIndex(numOffers - 1);

                this.scrollRect.horizontalNormalizedPosition -= scrollOffsetX;
            }

            this.isScrolling = true;

            // Tweens the normalized position over 0.5 seconds to the new card's slot, or to the
            // far end while wrapping.
            DOTween.To(() => this.scrollRect.horizontalNormalizedPosition, x => this.scrollRect.horizontalNormalizedPosition = x, isEndScroll ? 1f : currScrollIndex * scrollOffsetX, 0.5f).
              OnComplete(() =>
              {
                  if (isEndScroll)
                  {
                      firstChild.SetSiblingIndex(0);
                      
                      this.scrollRect.horizontalNormalizedPosition = 0;
                  }

                  this.isScrolling = false;
              });
        }
    }

    /// <summary>
    /// Mirrors DoScrollNext: with 3 cards at index 0, the last card C moves to the front (C, A, B).
    /// Raising the position by 0.5 keeps A in view. The tween to 0 reveals C, then C returns to the
    /// end with the position at 1.
    /// </summary>
    private void DoScrollPrev()
    {
        prevScrollIndex = currScrollIndex;
        currScrollIndex--;

        bool isEndScroll = currScrollIndex < 0;
        if (isEndScroll)
        {
            currScrollIndex = numOffers - 1;
        }

        if (prevScrollIndex != currScrollIndex)
        {
            SetColorDot(prevScrollIndex, colorDotDisable);
            SetColorDot(currScrollIndex, colorDotNormal);

            if (isEndScroll)
            {
                lastChild.SetSiblingIndex(0);

                this.scrollRect.horizontalNormalizedPosition += scrollOffsetX;
            }

            this.isScrolling = true;

            DOTween.To(() => this.scrollRect.horizontalNormalizedPosition, x => this.scrollRect.horizontalNormalizedPosition = x, isEndScroll ? 0f : currScrollIndex * scrollOffsetX, 0.5f).
              OnComplete(() =>
              {
                  if (isEndScroll)
                  {
                      lastChild.SetSiblingIndex(numOffers - 1);
                      
                      this.scrollRect.horizontalNormalizedPosition = 1;
                  }

                  this.isScrolling = false;
              });
        }
    }

    #endregion

    #region Invoke
    /// <summary>
    /// Counts down every active timed card by one second and refreshes its label. When a count
    /// drops below zero, for example from 0 to -1, the whole carousel is rebuilt and the loop
    /// stops, since the children now hold new data.
    /// </summary>
    void InvokeTickPerSec()
    {
        for (int i = 0; i < this.content.transform.childCount; i++)
        {
            if (this.content.transform.GetChild(i).gameObject.activeSelf)
            {
                UICommonComp comp = this.content.transform.GetChild(i).GetComponent<UICommonComp>();

                if (((OfferParam)comp.parameters).isLevelPack)
                {
                    continue;
                }

                ((OfferParam)comp.parameters).timeLeft--;

                if (((OfferParam)comp.parameters).timeLeft < 0)
                {
                    LoadOfferUI();
                    break;
                }

                int time = ((OfferParam)comp.parameters).timeLeft;

                comp.lbValue.text = string.Format("{0}: {1}",
                                                        I2.Loc.ScriptLocalization.SHOP_END_IN,
                                                        Utils.GetStringTimeByTotalSeconds(time));
            }
        }
    }
    #endregion

    #region handle events
    /// <summary>
    /// call khi load xong data từ server.
    /// </summary>
    void OnUpdateCatalogCompleted()
    {
        LoadOfferUI();

        // This keeps the viewport visibility that LoadOfferUI just set, and also shows it when a
        // special offer or tier pack time exists.
        viewPort.SetActive(numOffers > 0 || SGPlayersManager.PlayerMe.GetFirstSpecialOffer() != null || GlobalTimer.timeTierPackLeft > 0);
    }

    /// <summary>
    /// Shows the shop content, switches on the toggle at toggleIndex, and calls OnToggleUIChanged
    /// so the shop updates for that toggle.
    /// </summary>
    void OnShowShopSpecialOfferUI(int toggleIndex)
    {
        ManualSingletonMono<ShopUIContainer>.Instance.mainUIContent.SetActive(true);
        ManualSingletonMono<ShopUIContainer>.Instance.SetActiveOnToggle(false);
        ManualSingletonMono<ShopUIContainer>.Instance.togglesUI[toggleIndex].isOn = true;
        ManualSingletonMono<ShopUIContainer>.Instance.OnToggleUIChanged();
    }

    /// <summary>
    /// Only reveals the viewport; the cards are rebuilt on the next LoadOfferUI call.
    /// </summary>
    void AddedNewSpecialOffer(PFUserSpecialOffer offer)
    {
        viewPort.SetActive(true);
    }

    #endregion

    /// <summary>
    /// Indices past the number of dot children are ignored.
    /// </summary>
    void SetColorDot(int idx , Color _color)
    {
        if (idx < this.contentNumberOffers.transform.childCount)
        {
            GameObject objDot = this.contentNumberOffers.transform.GetChild(idx).gameObject;
            objDot.GetComponent<Image>().color = _color;
        }
    }
}
