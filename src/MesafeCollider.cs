using UnityEngine;

/// <summary>
/// On the truck's plate: the whole meters left to the object tagged "VarisOk".
/// </summary>
public class MesafeCollider : MonoBehaviour {

	public int toplamMesafe;
	private Transform varisNoktasi;

	void Start () {
		varisNoktasi = GameObject.FindGameObjectWithTag ("VarisOk").transform;
	}

	void Update () {
		toplamMesafe = (int)Vector3.Distance (transform.position, varisNoktasi.position);
	}
}
