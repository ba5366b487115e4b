/*
 * Destroys this component's GameObject, along with its children, when Close is called.
 */
using UnityEngine;

public class CloseAdFailTitle : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
			
	}

    public void Close()
    {
        GameObject.Destroy(this.gameObject) ;
    }

}
