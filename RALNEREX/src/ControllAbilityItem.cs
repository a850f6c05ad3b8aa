/*
 * Handles taps on an ability entry. With data set, a use tap shows the drag backdrop and moves the
 * slot list under the dragging anchor. It also loads the drag handler with this data and places it
 * at this entry's position.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class ControllAbilityItem : MonoBehaviour {
	public AbilityItemData Data;
	public AbilityDragHandeler AbitilyItemDragging;
	public GameObject Go_ListSlot;
	public GameObject Go_PosSlotDragging;
	public GameObject Go_Equipments;
	public GameObject Go_BgDragItem;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClickUserAbitily()
	{
		SfxController.Sound.MenuBtnTap();

		if (Data != null)
		{
			Go_BgDragItem.SetActive(true);
			Go_ListSlot.transform.SetParent(Go_PosSlotDragging.transform);
			AbitilyItemDragging.SetData(Data);
			AbitilyItemDragging.gameObject.SetActive(true);
			AbitilyItemDragging.transform.position = this.gameObject.transform.position;
		}
	}

	public void OnClickInfoAbitily()
	{
		SfxController.Sound.MenuBtnTap();

		if (Data != null)
		{

		}
	}
}
