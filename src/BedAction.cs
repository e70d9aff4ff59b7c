/*
 * Only holds a GUIDarkener reference and adds no behaviour.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

using UnityEngine.Advertisements;

public class BedAction : MonoBehaviour {

	public GUIDarkener darkener;

}
