/*
 * While the left mouse button is held, moves this object along its own Y axis in proportion to the
 * vertical drag distance and shows its local Y to four decimals in the text object named
 * ShowPosText. Without that object it does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangePosition : MonoBehaviour {
    private Vector3 tempPos;
    public Text showPos;
    // Use this for initialization
    void Start () {
        if (GameObject.Find("ShowPosText")!=null)
        {
           showPos = GameObject.Find("ShowPosText").GetComponent<Text>();
        }
        else
        {
            showPos = null;
        }
        
	}
	
	// Update is called once per frame
	void Update () {
        if(showPos != null)
        {
            if (Input.GetMouseButtonDown(0))
            {
                tempPos = Input.mousePosition;
            }
            if (Input.GetMouseButton(0))
            {
                // The offset is measured from the press point, not from the last frame, so holding
                // the cursor 100 pixels above it keeps moving the object 0.01 units every frame.
                Vector3 offset = Input.mousePosition - tempPos;
                gameObject.transform.Translate(0, offset.y * 0.0001f, 0);
                showPos.text = gameObject.transform.localPosition.y.ToString("f4");
            }

            if (Input.GetMouseButtonUp(0))
            {

            }
        }
        
    }
}
