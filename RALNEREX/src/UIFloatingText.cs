/*
 * Shows short coloured messages that rise and fade, reusing a pool of at most maxInstance child
 * Text objects under this transform. AddText takes an inactive child, or creates one from the
 * template while fewer children exist, or else restarts the active child sitting highest.
 * DoFloating sets text, position and colour, then starts the rise and fade tweens.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIFloatingText : MonoBehaviour
{
    public Text textPrefab;

    [SerializeField]
    private int maxInstance = 5;

    [SerializeField]
    private float durationText = 2f;
    [SerializeField]
    private float delayAlpha = 1f;
    [SerializeField]
    private float durationAlphaStart = 1f;
    [SerializeField]
    private float durationAlphaEnd = 1f;

    [SerializeField]
    private float moveOffSetY = 200f;

    [SerializeField]
    private Color normalColor = Color.green;
    [SerializeField]
    private Color warningColor = Color.yellow;
    [SerializeField]
    private Color errorColor = Color.red;

    private void Awake()
    {
        textPrefab.gameObject.SetActive(false);
    }

    public float HeightOffset
    {
        get { return Mathf.Abs(UIManager.ReferenceResolution.y); }
    }

    public void AddText(string message, Vector2 startPos, FloatingType _type = FloatingType.ERROR)
    {
        Text txt = null;
        int idx = 0;
        // Lower than any real anchored y, so the first active child seen always becomes the
        // candidate.
        float maxY = -1e9f;
        for (int i = 0; i < maxInstance; ++i)
        {
            if (i < transform.childCount)
            {
                // 디스에이블 된 오브젝트가 있으면 사용 / 가장 높이 떠있는 텍스트 구분
                Transform childTr = transform.GetChild(i);
                if (childTr.gameObject.activeSelf)
                {
                    // Example with maxInstance 3 and all three children active at y 50, 120 and
                    // 80: idx ends as 1.
                    if (maxY < RectTransformExtensions.AsRectTransform(childTr).anchoredPosition.y)
                    {
                        maxY = RectTransformExtensions.AsRectTransform(childTr).anchoredPosition.y;
                        idx = i;
                    }

                    continue;
                }
                else
                {
                    txt = childTr.GetComponent<Text>();
                    DoFloating(txt, message, startPos, _type);
                }
            }
            else
            {
                GameObject go = SGGameObjectUtils.LoadGameObject(transform, textPrefab.gameObject, true);
                txt = go.GetComponent<Text>();
                DoFloating(txt, message, startPos, _type);
            }

            // Reached only after a child was reused or created, since active children skip it
            // through continue.
            return;
        }

        // 동시 사용개수 초과시 가장 윗 쪽 것을 사용
        Text txtTop = transform.GetChild(idx).GetComponent<Text>();
        // Killing the tweens on both targets stops the old move's OnComplete from hiding the
        // restarted text and stops the old fades from overriding the new ones.
        DOTween.Kill(txtTop.rectTransform);
        DOTween.Kill(txtTop);

        DoFloating(txtTop, message, startPos, _type);
    }
    
    private void DoFloating(Text textComp, string message, Vector2 startPos, FloatingType _type)
    {
        textComp.text = message;
        textComp.rectTransform.anchoredPosition = startPos;

        // With the defaults, the text rises 200 over 2 seconds and is then deactivated, which
        // makes it free for reuse.
        textComp.rectTransform.DOLocalMoveY(startPos.y + moveOffSetY, durationText, false)
            .OnComplete(() =>
            {
                textComp.gameObject.SetActive(false);
            });

        // Any other FloatingType value keeps the text's current colour.
        switch (_type)
        {
            case FloatingType.OK:
                textComp.color = normalColor;
                break;
            case FloatingType.WARNING:
                textComp.color = warningColor;
                break;
            case FloatingType.ERROR:
                textComp.color = errorColor;
                break;
        }

        Color c = textComp.color;
        c.a = 0.01f;
        textComp.color = c;
        
        c.a = 1;
        textComp.DOColor(c, durationAlphaStart);

        // The colour still reads alpha 0.01 here because the fade-in has not stepped yet, so the
        // second tween fades back out after delayAlpha.
        c = textComp.color;
        c.a = 0.01f;
        textComp.DOColor(c, durationAlphaEnd).SetDelay(delayAlpha);

        textComp.gameObject.SetActive(true);
    }
}
