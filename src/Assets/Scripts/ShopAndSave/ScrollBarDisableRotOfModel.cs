/*
 * Sits both on a horizontal ScrollRect and on each item inside its content. On the ScrollRect
 * copy, every scroll change runs ChangedPosition, which works out which items lie outside the
 * visible window and sets their hide or show flags. Each item copy then enables or disables its
 * cached Image components in LateUpdate. The pointer and drag handlers set
 * GlobalVariables.disableGUI while the list is pressed or dragged, which pauses model rotation.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ScrollBarDisableRotOfModel : MonoBehaviour, IPointerUpHandler, IEventSystemHandler, IPointerDownHandler, IBeginDragHandler, IEndDragHandler {
	private List<Image> disabledElements ;
	public bool showDisabledElements;
	public bool hideDisabledElements;
	private ScrollRect scrollR;
	private RectTransform rectTransform;
	private float spacing;
	void Awake(){
		if(transform.GetComponent<ScrollRect>()!=null){
			scrollR= transform.GetComponent<ScrollRect>() ;
			GetSpaceing();
			rectTransform = scrollR.transform as RectTransform;
			transform.GetComponent<ScrollRect>().onValueChanged.AddListener((a) => {
				ChangedPosition();
			});
		}
	}
	void GetSpaceing(){
		if(transform.GetChild(0).GetComponent<HorizontalOrVerticalLayoutGroup>()!= null){
			spacing = transform.GetChild(0).GetComponent<HorizontalOrVerticalLayoutGroup>().spacing;
		}
	}
	void LateUpdate () {
		if(showDisabledElements )
		{
			if(disabledElements!=null){
				foreach(Image im in disabledElements)
				{
					im.enabled=true;
				}
			}
		}
		if(hideDisabledElements){
			if(disabledElements!=null){
				foreach(Image im in disabledElements)
				{
					im.enabled=false;
				}
			}else{
				// The first hide only collects the enabled images, and they are disabled on the
				// next LateUpdate. The same list is reused for every later show and hide pass.
				FindImagesToDisable(gameObject);
			}

		}
	}

	public void FindImagesToDisable(GameObject root){	
		disabledElements = new List<Image>();
		if(root.GetComponent<Image>()!=null && root.GetComponent<Image>().enabled == true){
				disabledElements.Add(root.GetComponent<Image>());
			}
		FindImagesToDisableRec(root);	
	}
		
	public void FindImagesToDisableRec(GameObject root){		
						foreach (Transform child in root.transform)
						{
				// Child images named "Selected" are never collected, so they keep their state; the
				// root image is added regardless of name.
				if(child.GetComponent<Image>()!=null && child.name != "Selected"){
					if(child.GetComponent<Image>().enabled==true){
						disabledElements.Add(child.GetComponent<Image>());
					}
				}
							FindImagesToDisableRec(child.gameObject);
						}
						
	}
	public void ChangedPosition(){
		int lastChild = transform.GetComponent<ScrollRect>().transform.GetChild(0).transform.childCount ;
		lastChild--;
		float leftPoint = 0f;
		// leftPoint is the scrolled offset in content pixels: content 2000, view 800 and position
		// 0.5 give 600, so the window runs from 600 to 1400.
		if(scrollR.horizontalNormalizedPosition > 0.001f){
			leftPoint =(scrollR.content.rect.width-rectTransform.rect.width)* scrollR.horizontalNormalizedPosition;
		}
		float rightPoint = leftPoint+rectTransform.rect.width;
		float childWidth = transform.GetComponent<ScrollRect>().transform.GetChild(0).GetChild(0).GetComponent<RectTransform>().rect.width;
		float leftPointChild = 0f;
		float rightPointChild = childWidth + spacing;
		foreach(Transform child in transform.GetComponent<ScrollRect>().transform.GetChild(0).transform){
			if(child.gameObject.activeSelf)
			{
				childWidth = child.GetComponent<RectTransform>().rect.width+spacing;
				leftPointChild+=childWidth;
				rightPointChild+=childWidth;
				// && binds tighter than ||, so an item hides when both its edges lie past the
				// right bound or both lie before the left bound, each bound widened by one item.
				// With 200-wide items, spacing 10 and the window above, item k spans 210k to
				// 210(k+1), so items 1–2 and 8 onward hide and items 3–7 show.
				if( leftPointChild > ((rightPoint + childWidth) ) && rightPointChild > ((rightPoint + childWidth) ) ||
				    leftPointChild < ((leftPoint + childWidth)) && rightPointChild < ((leftPoint + childWidth))){
					child.GetComponent<ScrollBarDisableRotOfModel>().hideDisabledElements=true;
					child.GetComponent<ScrollBarDisableRotOfModel>().showDisabledElements=false;
				}else{
					child.GetComponent<ScrollBarDisableRotOfModel>().hideDisabledElements=false;
					child.GetComponent<ScrollBarDisableRotOfModel>().showDisabledElements=true;
				}
			}
		}

	}
	/// <summary>
	/// Functions for mouse scroling
	/// </summary>
	/// <param name="eventData">Event data.</param>
	 public void OnBeginDrag( PointerEventData eventData ){
			GlobalVariables.disableGUI= true;
	}
		 public void OnEndDrag( PointerEventData eventData ){
			GlobalVariables.disableGUI= false;
	}
		 public void OnPointerDown( PointerEventData eventData ){
			GlobalVariables.disableGUI= true;
	}
		 public void OnPointerUp( PointerEventData eventData ){	
		// A release that ends a drag leaves the flag for OnEndDrag to clear.
		if(!eventData.dragging){
			GlobalVariables.disableGUI= false;
		}
	}

}
