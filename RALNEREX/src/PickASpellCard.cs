/*
 * Shows a card image that always faces the main camera and cycles 0 → 1 → 2 → 0 at random 0.2–0.5
 * s intervals, so listCard needs at least three sprites. ForceSetImg changes only the sprite, and
 * the next tick overwrites it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class PickASpellCard : MonoBehaviour
{
	private Image img;

	public Sprite[] listCard;

	[HideInInspector]
	public int currentCard;

	private void Awake()
	{
		img = GetComponent<Image>();
	}

	public void Start()
	{
		StartCoroutine(ChangeCard());
	}

	private void Update()
	{
		base.transform.LookAt(GameController.MainCam.transform);
	}

	private IEnumerator ChangeCard()
	{
		while (true)
		{
			float delay = Random.Range(0.2f, 0.5f);
			yield return new WaitForSeconds(delay);
			if (currentCard < 2)
			{
				currentCard++;
			}
			else
			{
				currentCard = 0;
			}
			img.sprite = listCard[currentCard];
		}
	}

	public void ForceSetImg(int card)
	{
		img.sprite = listCard[card];
	}
}
