/*
 * In Awake, places the first two children relative to the main orthographic camera. Each child's
 * height is its sprite's bounds height times its localScale.y.
 */
using UnityEngine;

public class SortChildPosition : MonoBehaviour
{
    public GameObject panelChild01;
    public GameObject panelChild02;

    private float panel01Height;
    private float panel02Height;

    private Vector3 sortPosition01;
    private Vector3 sortPosition02;

    void Awake()
    {
        //get child objects
        panelChild01 = transform.GetChild(0).gameObject;
        panelChild02 = transform.GetChild(1).gameObject;

        //get panel Height
        panel01Height = (panelChild01.GetComponent<SpriteRenderer>().sprite.bounds.max.y - panelChild01.GetComponent<SpriteRenderer>().sprite.bounds.min.y) * panelChild01.transform.localScale.y;
        panel02Height = (panelChild02.GetComponent<SpriteRenderer>().sprite.bounds.max.y - panelChild02.GetComponent<SpriteRenderer>().sprite.bounds.min.y) * panelChild02.transform.localScale.y;


        // Centers child 1 on the camera's x, with y shifted by the gap between its height and
        // orthographicSize. Example: camera y 0, orthographicSize 5 and height 4 give y = 0 - (4 -
        // 5) = 1.
        sortPosition01 = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y - (panel01Height - Camera.main.orthographicSize), panelChild01.transform.position.z);

        panelChild01.transform.position = sortPosition01;

        //the second one only need to change y position.
        sortPosition02 = new Vector3(panelChild01.transform.position.x, panelChild01.transform.position.y + ((panel01Height + panel02Height) / 2), panelChild01.transform.position.z);

        panelChild02.transform.position = sortPosition02;



    }

}
