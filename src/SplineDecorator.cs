/*
 * Places copies of the item prefabs along the spline once, at startup, spaced evenly by curve
 * parameter and parented under this object.
 */
using UnityEngine;

public class SplineDecorator : MonoBehaviour {

    public BezierSpline spline;

    public int frequency;

    public bool lookForward;

    public Transform[] items;

    void Awake () {
        // Nothing is placed when frequency is zero or negative or when no items are set.
        if (frequency <= 0 || items == null || items.Length == 0) {
            return;
        }
        // With frequency 2 and 3 items there are 6 copies. A looped spline uses a step of 1/6, so
        // the last copy sits at 5/6 and none sits at 1. An open spline uses 1/5, so the copies
        // reach both ends. A single copy takes the first branch, which keeps the divisor from
        // being 0.
        float stepSize = frequency * items.Length;
        if (spline.Loop || stepSize == 1) {
            stepSize = 1f / stepSize;
        }
        else {
            stepSize = 1f / (stepSize - 1);
        }
        for (int p = 0, f = 0; f < frequency; f++) {
            for (int i = 0; i < items.Length; i++, p++) {
                Transform item = Instantiate(items[i]);
                Vector3 position = spline.GetPoint(p * stepSize);
                item.transform.localPosition = position;
                if (lookForward) {
                    item.transform.LookAt(position + spline.GetDirection(p * stepSize));
                }
                item.transform.parent = transform;
            }
        }
    }
}
