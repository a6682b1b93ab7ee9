/*
 * Reparents this object under any given transform, or back to the stored main parent.
 */
using UnityEngine;

public class InfoPanelParentChange : MonoBehaviour {
    public GameObject mainParent;

    public void SetParent (Transform t) {
        // Setting parent keeps the object's world position, changing its local values.
        this.transform.parent = t;
    }
    
    public void SetMainParent () {
        this.transform.parent = mainParent.transform;
    }
}
