/*
 * Pulls this Rigidbody2D each frame toward the nearest point on the edge of the PolygonCollider2D
 * tagged BlackHole. Update finds the nearest polygon vertex and projects the object onto the two
 * edges meeting there. It keeps the closer projection in GravityPoint and adds a velocity change
 * of 9.8 per second toward it. The helpers below also cast a ray toward GravityPoint and turn the
 * up axis toward the normal of the surface it hits.
 */
using UnityEngine;

public class ChangeGravityPoint : MonoBehaviour
{
    Rigidbody2D rb;
    public Vector3 GravityPoint;


    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        gravityBias();

    }

    void gravityBias()
    {
        // The tag search runs every frame. If no object carries the tag it returns null, and the
        // GetComponent call then throws.
        GravityPoint = getClosestPointOnEdge(GameObject.FindGameObjectWithTag("BlackHole").GetComponent<PolygonCollider2D>());
        // The difference points away from the edge, so the -9.8 factor turns the push toward it.
        // Vector3.Normalize gives zero when the object sits exactly on the point, so there is no
        // pull then.
        Vector2 DIRECTION = Vector3.Normalize(transform.position - GravityPoint) * -9.8f * Time.deltaTime;
        rb.velocity += DIRECTION;

    }


    Vector3 getClosestPointOnEdge(PolygonCollider2D polygonCollider2D)
    {
        Vector3 closestPointONLine;
        Vector2[] points = polygonCollider2D.points;
        int closestPointIndex = GetClosestPointIndex(polygonCollider2D);
        // Indices wrap around: with 4 vertices and nearest index 3, next is 0 and last is 2.
        int nextpoint = closestPointIndex == points.Length - 1 ? 0 : closestPointIndex + 1;
        int lastPoint = closestPointIndex == 0 ? points.Length - 1 : closestPointIndex - 1;

        Vector3 CP = polygonCollider2D.transform.TransformPoint(points[closestPointIndex]);
        Vector3 nP = polygonCollider2D.transform.TransformPoint(points[nextpoint]);
        Vector3 lP = polygonCollider2D.transform.TransformPoint(points[lastPoint]);

        Vector3 CP_nP = ClosestPointToLine(CP, nP, transform.position);
        Vector3 CP_lP = ClosestPointToLine(CP, lP, transform.position);

        // When both distances are equal, the edge toward the next vertex is kept.
        if (Vector3.Distance(transform.position, CP_nP) > Vector3.Distance(transform.position, CP_lP))
        {
            closestPointONLine = CP_lP;
        }
        else
        {
            closestPointONLine = CP_nP;
        }



        return closestPointONLine;
    }
    int GetClosestPointIndex(PolygonCollider2D polygonCollider2D)
    {
        Vector2[] points = polygonCollider2D.points;
        int closestPointIndex = 0;
        float shortestDistance = Mathf.Infinity;
        for (int i = 0; i < points.Length; i++)
        {
            float distance = Vector3.Distance(polygonCollider2D.transform.TransformPoint(points[i]), transform.position);
            // The strict less-than keeps the first vertex when two are equally near.
            if (distance < shortestDistance)
            {
                shortestDistance = distance;
                closestPointIndex = i;
            }
        }
        return closestPointIndex;
    }

    Vector3 ClosestPointToLine(Vector3 _lineStartPoint, Vector3 _lineEndPoint, Vector3 _testPoint)
    {
        Vector3 _startToTestPoint = _testPoint - _lineStartPoint;
        Vector3 _lineDirection = (_lineEndPoint - _lineStartPoint).normalized;
        float _lineSize = Vector3.Distance(_lineStartPoint, _lineEndPoint);
        float _dotProduct = Vector3.Dot(_lineDirection, _startToTestPoint);

        // Example: start (0,0), end (4,0), test (1,3) gives a dot product of 1, inside 0 to 4, so
        // the result is (1,0). Test (-2,1) gives -2 and returns the start.
        if (_dotProduct <= 0)
        {
            return _lineStartPoint;
        }
        if (_dotProduct >= _lineSize)
        {
            return _lineEndPoint;
        }
        Vector3 _closestPoint = _lineDirection * _dotProduct;
        Vector3 _worldClosestPoint = _lineStartPoint + _closestPoint;
        return _worldClosestPoint;
    }

    RaycastHit2D getGroundSurface()
    {
        float maxDistance = 5f;
        // The ray starts 0.01 below the object and reaches at most 5 units toward GravityPoint.
        return Physics2D.Raycast(transform.position + Vector3.down * 0.01f, GravityPoint - transform.position, maxDistance);
    }

    void alignSurface()
    {
        Vector3 groundNormal = getGroundSurface().normal;


        // The up axis turns by at most 0.05 radians per call, so alignment is spread over several
        // calls.
        Vector3 displayDirection = Vector3.RotateTowards(transform.up, groundNormal, 0.05f, 0f);
        Debug.DrawRay(transform.position, displayDirection, Color.blue);

        transform.rotation = Quaternion.FromToRotation(Vector3.up, displayDirection);
    }


}
