/*
 * Helpers for Unity UI. Two coroutines animate a number counting up using rich-text color tags,
 * and one fills an Image over time. A formatter drops decimals for whole numbers, and a converter
 * turns a dictionary into Firebase Analytics parameters. The coroutines yield WaitForSeconds or
 * null, so a MonoBehaviour must run them through StartCoroutine. PlayTextUpgradeReady formats its
 * numbers through NumberToString.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace RALNEREX.Extensions
{
    public static class Utils
    {
        public static void DoMagnetEffect(
            this RectTransform target, Vector3 To, float Duration
            , System.Action OnCompleteAction = null)
        {
            if (target == null)
            {
                return;
            }
        }

        //txt mesh 의 값을 바꿔준다
        public static void SetText(this TextMesh tm, string content)
        {
            tm.text = content;
        }

        //카드 강화되는 것 처럼
        //depdecation
        static public IEnumerator PlayTextUpgrading(Text txt, int from, int bonus, float duration)
        {
            float interval = 0.05f;
            WaitForSeconds wait = new WaitForSeconds(interval);

            // With no positive bonus, the base value is shown in cyan at once and the coroutine
            // ends without animating.
            if (bonus <= 0)
            {
                txt.text =  $"<color=#4ACFEC>{from}</color>";
                yield break;
            }

            int val = from + bonus;

            //횟수
            int count = (int)(duration / interval);
            // The step is at least 1 so a small bonus still advances. The inner Max avoids
            // division by zero when duration is shorter than one interval. Example: bonus 30,
            // duration 0.5 gives count 10 and step 3.
            int step = Mathf.Max(1, bonus / Mathf.Max(1, count));         //몇씩 증가되어야하는지

            // The loop runs count ticks whatever the bonus. With from 10 and bonus 30, after 10
            // ticks from is 40, bonus is 0, and the else branch shows 40.
            while (count > 0)
            {
                //몇씩 증가할것인가
                from += step;
                bonus -= step;

                if(bonus > 0)
                {
                    txt.text = $"<color=#4ACFEC>{from}</color><color=#95FFAE> +{bonus}</color>";
                }
                else
                {
                    txt.text = $"<color=#4ACFEC>{val}</color>";
                }

                count--;

                yield return wait;
            }

            // The tags are dropped for plain text, and DOTween then fades the text color to the
            // same cyan over half a second.
            txt.text = val.ToString();

            Color c;
            ColorUtility.TryParseHtmlString("#4ACFEC", out c);
            txt.DOColor(c, 0.5f);
        }

        //카드의 공격력, 방어력, 체력 값이 증가할 때 사용
        //텍스트 수치가 올라가고, 강화된 값은 에메랄드 색으로 표시된다
        //데미지 팝업이랑 비슷한 연출이다
        static public IEnumerator PlayTextUpgradeReady(Text txt, float from, float bonus, float duration)
        {
            if(txt == null)
            {
                yield break;
            }

            float interval = 0.05f;
            WaitForSeconds wait = new WaitForSeconds(interval);

            if (bonus <= 0)
            {
                txt.text =  $"<color=#4ACFEC>{from.NumberToString()}</color>";
                yield break;
            }

            //횟수
            int count = (int)(duration / interval);
            // Step is at least 1, so fractional bonuses overshoot. For bonus 2.5 and duration 0.5,
            // count is 10 and step is 1, so b shows 1, 2, 3.
            float step = Mathf.Max(1, bonus / count);         //몇씩 증가되어야하는지

            float b = 0;
            while (b < bonus)
            {
                //몇씩 증가할것인가
                b += step;

                txt.text = $"<color=#4ACFEC>{from.NumberToString()}</color><color=#95FFAE> +{b.NumberToString()}</color>";
                yield return wait;
            }

            // This sets the exact bonus after the loop, replacing any overshoot such as +3 with
            // +2.5.
            txt.text = $"<color=#4ACFEC>{from.NumberToString()}</color><color=#95FFAE> +{bonus.NumberToString()}</color>";
        }

        static public void PlayPopText(this Text txt, float duration)
        {
        }

        //숫자가 주어질 때, 정수이면 소숫점없이 보여주고, 소숫이면 소숫점 1자리까지 보여준다
        static public string NumberToString(this float val)
        {
            // Whole values print without decimals, e.g. 3 gives "3", while 3.14 gives "3.1".
            if(val == System.Math.Floor(val))
            {
                return val.ToString("0");
            }

            return val.ToString("0.0");
        }

        //카드가 합성되면서 이미지가 자연스럽게 차는 것
        static public IEnumerator PlayImageFillAmount(Image img, float from, float to, float duration)
        {
            if (img == null)
            {
                yield break;
            }

            float interval = 0.05f;
            WaitForSeconds wait = new WaitForSeconds(interval);

            //그래프로 만들어 애니메이션 뽑아낸다
            var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
            float timeElapsed = 0;

            while (timeElapsed < duration)
            {
                // The timing comes from frame deltaTime with a yield of null per frame, not from
                // the interval.
                timeElapsed += Time.deltaTime;

                float fill = curve.Evaluate(timeElapsed / duration);

                img.fillAmount = Mathf.LerpUnclamped(from, to, fill);
                yield return null;
            }

            // This snaps to the exact target after the last frame. It also runs alone when
            // duration is zero or negative.
            img.fillAmount = to;
        }

        public static Firebase.Analytics.Parameter[] ToFirebaseParameters(this Dictionary<string, object> input)
        {
            if(input == null)
            {
                return null;
            }
            // The dictionary is copied to a list for indexed access, and parameters follow the
            // dictionary's enumeration order.
            List<KeyValuePair<string, object>> list = input.ToList();
            List<Firebase.Analytics.Parameter> parameters = new List<Firebase.Analytics.Parameter>();
            for (int i = 0; i < list.Count; ++i)
            {
                KeyValuePair<string, object> item = list[i];
                // Boxed floats and doubles stay numeric. Every other value, including int and
                // long, is sent as its ToString text.
                if (item.Value is float)
                {
                    parameters.Add(new Firebase.Analytics.Parameter(item.Key, (float)item.Value));
                }
                else if (item.Value is double)
                {
                    parameters.Add(new Firebase.Analytics.Parameter(item.Key, (double)item.Value));
                }
                else
                {
                    parameters.Add(new Firebase.Analytics.Parameter(item.Key, item.Value.ToString()));
                }
            }
            return parameters.ToArray();
        }
    }//end Utils
}
