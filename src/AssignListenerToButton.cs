/*
 * Registers this object with GameManager at Start. A Button forwards its clicks along with this
 * object; otherwise a Text or TextMesh is registered under the object's name. resetToOriginalPos
 * restores the local position recorded at Start.
 */
using UnityEngine;

using UnityEngine.UI;
public class AssignListenerToButton : MonoBehaviour {
    private Vector3 originalPos;
	void Start () {
        originalPos = transform.localPosition;
        if(GetComponent<Button>()!=null)
        GetComponent<Button>().onClick.AddListener(() => {
            GameManager.GetInstance.mainMenuEvents(this.gameObject);
        });
        else if(GetComponent<Text>()!=null)
        {
            GameManager.GetInstance.assignTextInstanceToObject(this.gameObject.name,this.gameObject);
        }
        else if (GetComponent<TextMesh>() != null)
        {
            GameManager.GetInstance.assignTextInstanceToObject(this.gameObject.name, this.gameObject);
        }
    }
    public void resetToOriginalPos()
    {
        transform.localPosition = originalPos;
    }
}
