/*
 * Places the child markers MapCamBoundRight and MapCamBoundLeft at the farthest x the camera
 * centre can reach while its view stays inside the map sprite, which is the first child of the
 * object tagged HuntingMapSprite. Both methods take half the map's world width from its sprite
 * bounds and x scale, and half the camera's view width from orthographicSize times aspect. Both
 * markers are placed 1 unit below the camera's y.
 */
using UnityEngine;

public class MapBoundPositionSet : MonoBehaviour
{

    public GameObject mapCamBoundRight;
    public GameObject mapCamBoundLeft;

    public Transform mapParent;
    public Transform map;

    public SpriteRenderer mapSprite;

    public float spriteHalfWidth;
    public float cameraHalfWidth;

    public Vector3 spritePos;
    public Vector3 leftBoundPos;

    // Use this for initialization
    void Start ()
    {
        SetRight();
        SetLeft();
    }
	
    private void SetLeft()
    {
        mapCamBoundLeft = transform.Find("MapCamBoundLeft").gameObject;

        mapParent = GameObject.FindGameObjectWithTag("HuntingMapSprite").transform;
        // The map sprite must be the first child of the tagged object.
        map = mapParent.GetChild(0);
        mapSprite = map.GetComponent<SpriteRenderer>();
        spriteHalfWidth = (map.GetComponent<SpriteRenderer>().sprite.bounds.max.x - map.GetComponent<SpriteRenderer>().sprite.bounds.min.x)*map.localScale.x/2;
        // Half the view width of an orthographic camera: size 5 at aspect 1.6 gives 8.
        cameraHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;
        // The marker is offset from the camera's current x, which treats the map as centred on the
        // camera at Start. With camera x 0, map half-width 10 and view half-width 5, the left
        // bound is -4.9 and the right bound 4.9.
        mapCamBoundLeft.transform.position = new Vector3(Camera.main.transform.position.x - spriteHalfWidth+cameraHalfWidth+0.1f, Camera.main.transform.position.y-1, Camera.main.transform.position.z);
    }

    private void SetRight()
    {
        mapCamBoundRight = transform.Find("MapCamBoundRight").gameObject;

        mapParent = GameObject.FindGameObjectWithTag("HuntingMapSprite").transform;
        map = mapParent.GetChild(0);
        mapSprite = map.GetComponent<SpriteRenderer>();
        spriteHalfWidth = (map.GetComponent<SpriteRenderer>().sprite.bounds.max.x - map.GetComponent<SpriteRenderer>().sprite.bounds.min.x) * map.localScale.x / 2;
        cameraHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;
        mapCamBoundRight.transform.position = new Vector3(Camera.main.transform.position.x + spriteHalfWidth - cameraHalfWidth -0.1f, Camera.main.transform.position.y-1 , Camera.main.transform.position.z);
    }
}
