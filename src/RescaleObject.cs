/*
 * Cancels non-uniform scaling inherited from a stretch view and from the listed parents. The
 * stretch view is found by the Stretch tag if unset. Start shrinks this object's x or y to
 * compensate.
 */
using UnityEngine;
using System.Collections.Generic;

public class RescaleObject : MonoBehaviour
{
	public List<GameObject> ListParentScale;
	public GameObject StretchView;

	void Awake ()
	{
		if (StretchView == null) {
			StretchView = GameObject.FindGameObjectWithTag ("Stretch");
		}
	}

	void Start ()
	{
		float _realWidth = 1;
		float _realHeight = 1;
		if (StretchView != null) {
			_realWidth *= StretchView.transform.localScale.x;
			_realHeight *= StretchView.transform.localScale.y;
		}

		if (ListParentScale != null && ListParentScale.Count > 0) {
			for (int i = 0; i < ListParentScale.Count; i++) {
				_realWidth *= ListParentScale [i].transform.localScale.x;
				_realHeight *= ListParentScale [i].transform.localScale.y;
			}
		}

		float _finalHeight = 1;
		float _finalWidth = 1;
		// A combined scale of 2 by 1 gives an x of 0.5, so the effective scale is 1 by 1. Equal
		// axes take the else branch and leave both at 1.
		if (_realWidth > _realHeight) {
			_finalWidth = 1f * _realHeight / _realWidth;
		} else {
			_finalHeight = 1f * _realWidth / _realHeight;
		}
		transform.localScale = new Vector3 (_finalWidth, _finalHeight, 1);
	}
}
