/*
 * Each frame, casts rays sideways against the wall layer, draws the chosen side's hit and its
 * midpoint as debug lines, and logs the names of the objects hit on either side.
 */
using UnityEngine;
public class PlaneRayCast : MonoBehaviour
{
    public LayerMask wallLayer;
    public float rayLength = 100;
    RaycastHit hit;
    Vector3 Lwd;
    Vector3 Rwd;
    Vector3 centerPoint;
    public bool L_R;
    private void Start()
    {
        // The directions are fixed at Start, so later rotation of the object does not change where
        // the rays go.
        Lwd = transform.TransformDirection(Vector3.left);
        Rwd = transform.TransformDirection(Vector3.right);
    }
    private void Update()
    {
        if(L_R==true)
        {
            Physics.Raycast(transform.position, Lwd, out hit, rayLength, wallLayer);
        }
        else
        {
            Physics.Raycast(transform.position, Rwd, out hit, rayLength, wallLayer);
        }

        centerPoint = (transform.position + hit.point) / 2f;
        Debug.DrawLine(transform.position, hit.point, Color.green, 0.01f, false);
        Debug.DrawLine(transform.position, centerPoint, Color.red, 0.01f, false);



        // These casts reuse hit, so the result for the side chosen by L_R only holds until here.
        if (Physics.Raycast(transform.position, Lwd, out hit, rayLength, wallLayer))
        {
            print("面向左方前的物體=" + hit.transform.name);
        }
        if (Physics.Raycast(transform.position, Rwd, out hit, rayLength, wallLayer))
        {
            print("面向右方前的物體=" + hit.transform.name);
        }



    }
}
