/*
 * Keeps a visible wheel mesh aligned with its WheelCollider each frame. It places the mesh on the
 * ground or at full suspension drop, then turns it by steering and spin. When sideways slip is
 * high, it spawns SlipPrefab at the contact point.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAlignScript : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    public float RotationValue = 0;


    // Update is called once per frame
    public virtual void Update()
    {
        RaycastHit hit = new RaycastHit();


        Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint(CorrespondingCollider.center);

        // The ray length is suspension travel plus radius, which is the farthest the ground
        // contact can lie below the collider centre.
        if (Physics.Raycast(ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit, CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius))
        {
            transform.position = hit.point + (CorrespondingCollider.transform.up * CorrespondingCollider.radius);
        }
        else
        {
            // With no ground in reach, the wheel hangs at full suspension extension.
            transform.position = ColliderCenterPoint - (CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance);
        }

        transform.rotation = CorrespondingCollider.transform.rotation * Quaternion.Euler(RotationValue, CorrespondingCollider.steerAngle, 0);

        // rpm times 6 converts to degrees per second (360 degrees per turn, 60 seconds per
        // minute).
        RotationValue += CorrespondingCollider.rpm * 6 * Time.deltaTime;

        WheelHit CorrespondingGroundHit = new WheelHit();
        CorrespondingCollider.GetGroundHit(out CorrespondingGroundHit);

        // A new SlipPrefab is spawned on every frame the slip stays above 1.5.
        if (Mathf.Abs(CorrespondingGroundHit.sidewaysSlip) > 1.5f)
        {
            if (SlipPrefab)
                Instantiate(SlipPrefab, CorrespondingGroundHit.point, Quaternion.identity);
        }
    }
}
