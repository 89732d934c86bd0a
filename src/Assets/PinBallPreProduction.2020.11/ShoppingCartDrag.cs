using UnityEngine;
using UnityEngine.EventSystems;

public class ShoppingCartDrag : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
	// Start is called before the first frame update
	void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

	//拖曳中
	public void OnDrag(PointerEventData eventData)
	{
		Debug.Log("有在動!!");
		// Uses raw screen pixels, which line up only when the object sits on a screen-space
		// overlay canvas.
		transform.position = Input.mousePosition;
    }

	//開始拖曳
	public void OnBeginDrag(PointerEventData eventData)
	{
		Debug.Log("開始脫");
	}

	//結束拖曳
	public void OnEndDrag(PointerEventData eventData)
	{
		Debug.Log("拖完");
	}

	private void OnMouseDrag()
	{
		// Follows only the mouse x. The y and z stay fixed so the cart slides along one line.
		Vector3 screenToWorldPointPosition = new Vector3(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, -4.24f, -2);
		transform.position = screenToWorldPointPosition;
	}
}
