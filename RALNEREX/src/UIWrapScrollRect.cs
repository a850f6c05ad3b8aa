/*
 * Lays out a grid of reusable items inside a ScrollRect, horizontally or vertically. During
 * horizontal scrolling it recycles them so a few objects can stand for totalItem entries.
 * Reposition sizes the content and places the items in Depth order. OnScrolling watches the first
 * and last children and moves a whole line of maxPerLine items from one end to the other through
 * the two swap methods. Sibling order serves as data order: FirstItem and LastItem read the ends
 * of the content, and each swap keeps realIndex rising along the siblings.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("UISystem/Optimize/UIWrapScrollRect")]
public class UIWrapScrollRect : MonoBehaviour
{
	#region Inspector Variables
	public ScrollRect scrollRect;
	/// <summary>
	/// Replaced in Start and Reposition by every item under the content, sorted by Depth.
	/// </summary>
	public UIWrapScrollRectItem[] items;
	public Vector2 gap;
	public int maxPerLine;

	public int itemSize = 100;
	public int totalItem = 100;
	#endregion

	#region Properties
	public RectTransform Content => scrollRect.content;
	public bool IsInfinity => scrollRect.movementType == ScrollRect.MovementType.Unrestricted;
	public Vector2 ScrollNormalizePos { get => new Vector2(scrollRect.horizontalNormalizedPosition, scrollRect.verticalNormalizedPosition); set => scrollRect.normalizedPosition = value; }
	public Transform FirstItem => scrollRect.content.GetChild(0);
	public Transform LastItem => scrollRect.content.GetChild(scrollRect.content.childCount - 1);
	/// <summary>
	/// Left and Right bound the recycle zone in half view widths: a view 400 wide gives -200 and
	/// 600.
	/// </summary>
	public float Left { get { float width = scrollRect.transform.AsRectTransform().GetWidth(); return -width * 0.5f; } }
	public float Right { get { float width = scrollRect.transform.AsRectTransform().GetWidth(); return width + width * 0.5f; } }
	#endregion

	#region Unity Functions
	private void Start()
	{
		scrollRect.onValueChanged.AddListener(OnScrolling);
		items = scrollRect.content.GetComponentsInChildren<UIWrapScrollRectItem>(true);
		Array.Sort(items, (a, b) => a.Depth.CompareTo(b.Depth));
		for (int i = 0; i < items.Length; i++)
		{
			items[i].localIndex = i;
			items[i].realIndex = i;
			items[i].name = i.ToString("000");
		}

		Reposition();
	}

	private void OnValidate()
	{
		// Keeps maxPerLine at least 1 for the divisions in Reposition and the swap methods.
		maxPerLine = Mathf.Clamp(maxPerLine, 1, int.MaxValue);
		Reposition();
	}
	#endregion

	#region Und
	private void Reposition()
	{
		// With itemSize 100, gap.x 10, 100 items and 2 per line, the content width is 110 * 100 /
		// 2 = 5500.
		Content.SetWidth((itemSize + gap.x) * totalItem / maxPerLine);
		items = scrollRect.content.GetComponentsInChildren<UIWrapScrollRectItem>(true);
		Array.Sort(items, (a, b) => a.Depth.CompareTo(b.Depth));
		for (int i = 0; i < items.Length; i++)
		{
			items[i].localIndex = i;
			items[i].realIndex = i;
			items[i].name = i.ToString("000");
		}

		int row = 0;
		int col = 0;
		// row counts up to maxPerLine before col advances. With 2 per line, item 3 sits at row 1,
		// col 1, which is (160, -110) in horizontal mode when gap.y is 10.
		for (int i = 0; i < items.Length; i++)
		{
			UIWrapScrollRectItem item = items[i];

			Vector2 pos = scrollRect.horizontal ? new Vector2((itemSize + gap.x) * col + itemSize * 0.5f, -(itemSize + gap.y) * row) : new Vector2((itemSize + gap.x) * row + itemSize * 0.5f, -(itemSize + gap.y) * col);
			item.transform.AsRectTransform().SetPositionOfPivot(pos);
			if (maxPerLine > 0)
			{
				if (++row >= maxPerLine)
				{
					row = 0; col++;
				}
			}
		}
	}

	private void OnScrolling(Vector2 pos)
	{
		if (scrollRect.horizontal)
		{
			if (Mathf.Abs(scrollRect.velocity.x) > 1)
			{
				// Inside the speed check this means moving left faster than 1. Once the first item
				// is more than half a view width past the left edge, one whole line moves to the
				// end.
				if (scrollRect.velocity.x < 1 && FirstItem)
				{
					if (scrollRect.transform.InverseTransformPoint(FirstItem.position).x - scrollRect.transform.AsRectTransform().rect.xMin < Left)
					{
						for (int i = 0; i < maxPerLine; i++)
							SwapFirstToLast();
						return;
					}
				}

				// Moving right, once the last item passes Right, one line moves back to the front.
				if (scrollRect.velocity.x > 1 && LastItem)
				{
					if (scrollRect.transform.InverseTransformPoint(LastItem.position).x - scrollRect.transform.AsRectTransform().rect.xMin > Right)
					{
						for (int i = 0; i < maxPerLine; i++)
							SwapLastToFirst();
						return;
					}
				}
			}
		}
		if (scrollRect.vertical)
		{
			if (Mathf.Abs(scrollRect.velocity.y) > 1)
			{

			}
		}
	}

	public void SwapFirstToLast()
	{
		UIWrapScrollRectItem item = FirstItem.GetComponent<UIWrapScrollRectItem>();
		UIWrapScrollRectItem endItem = LastItem.GetComponent<UIWrapScrollRectItem>();

		// Unless movement is Unrestricted, recycling stops once the last item already holds the
		// final index.
		if (!IsInfinity && endItem && endItem.realIndex >= totalItem - 1)
			return;

		item.realIndex = endItem.realIndex + 1;

		// Floored division gives the column: realIndex 7 with maxPerLine 2 is column 3, so x = 3 *
		// 110 + 50 = 380.
		Vector2 pos = new Vector2(Mathf.FloorToInt((float)item.realIndex / maxPerLine) * (itemSize + gap.x) + itemSize * 0.5f, 0);
		pos.y = item.DataIndex % maxPerLine * -(itemSize + gap.y);
		item.transform.localPosition = pos;
		// Taking the last item's sibling index moves this item to the end of the content.
		item.transform.SetSiblingIndex(endItem.transform.GetSiblingIndex());
	}

	public void SwapLastToFirst()
	{
		UIWrapScrollRectItem item = FirstItem.GetComponent<UIWrapScrollRectItem>();
		UIWrapScrollRectItem endItem = LastItem.GetComponent<UIWrapScrollRectItem>();
		// Unless movement is Unrestricted, recycling stops once the first item already holds index
		// 0.
		if (!IsInfinity && item && item.realIndex <= 0)
			return;

		endItem.realIndex = item.realIndex - 1;

		Vector2 pos = new Vector2(Mathf.FloorToInt((float)endItem.realIndex / maxPerLine) * (itemSize + gap.x) + itemSize * 0.5f, 0);
		pos.y = endItem.DataIndex % maxPerLine * -(itemSize + gap.y);
		endItem.transform.localPosition = pos;
		// The first item's sibling index is 0, so the last item becomes the first child.
		endItem.transform.SetSiblingIndex(item.transform.GetSiblingIndex());
	}
	#endregion

	#region GUI Functions
	private void OnGUI()
	{
		// Changes the label style of the current GUI skin, which affects later labels drawn with
		// it.
		GUI.skin.label.normal.textColor = Color.red;
		RectTransform scrollrectTran = scrollRect.transform as RectTransform;
		RectTransform scrollContentTran = scrollRect.content.transform as RectTransform;

		GUILayout.Label(new GUIContent(scrollrectTran.rect.ToString()));
		GUILayout.Label(new GUIContent(scrollContentTran.rect.ToString()));
		GUILayout.Label(new GUIContent("cPos: " + scrollRect.normalizedPosition));
		GUILayout.Label(new GUIContent("vPos: " + ScrollNormalizePos));
		GUILayout.Label(new GUIContent("scrollSensitivity: " + scrollRect.scrollSensitivity));
		GUILayout.Label(new GUIContent("scrollVelocity: " + scrollRect.velocity));
		if (GUILayout.Button("Swap F-L"))
			SwapFirstToLast();
		if (GUILayout.Button("Swap L-F"))
			SwapLastToFirst();
	}
	#endregion
}
