/*
 * Keeps a 2D object resting on and tilted to sloped ground using raycasts. Every physics step,
 * Ray_one casts four fixed-length rays from the object's position along the world axes. It records
 * each hit and its surface angle, then eases the object's up vector toward the normal that the
 * side-and-down hit pattern selects. Snap_Ground then reads the same up and down hits and nudges
 * the object down or up by skinWidth. A second, corner-based scheme builds ray origins from the
 * BoxCollider2D bounds and casts several rays per side into arrays, which Ray_many reads to set a
 * Z angle.
 */
using UnityEngine;

public class PlaneRayCast_2D : MonoBehaviour
{
    [Tooltip("射線長度,太短會碰不到斜坡,太長會太早碰到")]
    [Range(0.0f, 5.0f)]
    public float rayLength;
    [Tooltip("設定射線能作用的物理圖層")]
    public LayerMask hit_Layer;
    float SlopeAngle_L;//用整個RayCast後角度排序  每一RayCast更新角度
    float SlopeAngle_R;
    float SlopeAngle_U;//用整個RayCast後角度排序
    float SlopeAngle_D;

    Vector3 Slope_L;
    Vector3 Slope_R;
    Vector3 Slope_U;//暫存反射切線數值
    Vector3 Slope_D;
    RaycastHit2D hit_U;
    RaycastHit2D hit_D;
    RaycastHit2D hit_L;
    RaycastHit2D hit_R;
    /// <summary>
    /// Per-index hits from VerticalCollision that Ray_many reads; index i pairs the i-th ray on
    /// each side.
    /// </summary>
    RaycastHit2D[] hit_up = new RaycastHit2D[2];
    RaycastHit2D[] hit_down = new RaycastHit2D[2];
    RaycastHit2D[] hit_left = new RaycastHit2D[2];
    RaycastHit2D[] hit_right = new RaycastHit2D[2];

    /// <summary>
    /// Inset applied to each side of the collider bounds before the corner origins are placed, and
    /// also the distance Snap_Ground moves the object per step.
    /// </summary>
    const float skinWidth = 0.1f;
    /// <summary>
    /// Ray counts per side; CalculateRaySpacing raises either to at least 2, so the spacing
    /// division never divides by zero.
    /// </summary>
    int horizontalRayCount = 2;
    int verticalRayCount = 2;
    float horizontalRaySpacing;
    float verticalRaySpacing;

    
    RaycastOrigings raycastOrigings;
    BoxCollider2D m_collider;

    float m_move;
    // Start is called before the first frame update
    void Start()
    {
        // m_collider stays null without a BoxCollider2D, and CalculateRaySpacing and
        // UpdateRaycastOrigins both read its bounds, so they need one.
        if(this.GetComponent<BoxCollider2D>() !=null)
        {
            m_collider = GetComponent<BoxCollider2D>(); 
        }
    }
    private void FixedUpdate()
    {
        // Ray_one must run first because Snap_Ground reads hit_U and hit_D from this same step.
        Ray_one();
        Snap_Ground();
    }
    void Snap_Ground()
    {
        // With nothing above or below within rayLength, the object drops by skinWidth (0.1) each
        // physics step until the down ray finds ground.
        if (hit_U.collider == null && hit_D.collider == null)
        {
            transform.position = new Vector2(transform.position.x, transform.position.y - skinWidth);
            print("下距離="+ Mathf.Round(hit_D.distance));
        } else if(hit_U.collider == null && hit_D.collider != null && Mathf.Round(hit_D.distance) <4)
        {
            // Ground below and clear above: a distance that rounds under 4 lifts the object by 0.1
            // per step, so a hit at 2.6 rounds to 3 and lifts. With a hit above, nothing moves.
            transform.position = new Vector2(transform.position.x, transform.position.y + skinWidth);
            print("上距離=" + Mathf.Round(hit_D.distance));
        }
    }
    private void Ray_many()
    {//多方RayCast
        // Each index tests the i-th left, right and down hits: left-only tilts to -SlopeAngle_D,
        // right-only to +SlopeAngle_D, neither levels out. Later indices overwrite earlier ones,
        // and an index without a down hit leaves the angle alone.
        for (int i = 0; i < horizontalRayCount; i++)
        {
            if (hit_left[i].collider != null && hit_right[i].collider == null && hit_down[i].collider != null)
            {
                transform.eulerAngles = new Vector3(0, 0, -SlopeAngle_D);
            }else if (hit_left[i].collider == null && hit_right[i].collider != null && hit_down[i].collider != null)
            {
                transform.eulerAngles = new Vector3(0, 0, SlopeAngle_D);
            }
            else if (hit_left[i].collider == null && hit_right[i].collider == null && hit_down[i].collider != null)
            {
                transform.eulerAngles = new Vector3(0, 0, 0);
            }
        }
    }
    private void Ray_one()
    {//單方下上右左RayCast
        // Each ray starts at the pivot, and the angle compares the hit normal with the direction
        // opposite the ray, so a flat floor under the down ray gives 0 and a 30-degree slope gives
        // 30.
        hit_D = Physics2D.Raycast(transform.position, Vector2.down, rayLength, hit_Layer);
        SlopeAngle_D = Vector2.Angle(hit_D.normal, Vector2.up);
        hit_U = Physics2D.Raycast(transform.position, Vector2.up, rayLength, hit_Layer);
        SlopeAngle_U = Vector2.Angle(hit_U.normal, Vector2.down);
        hit_R = Physics2D.Raycast(transform.position, Vector2.right, rayLength, hit_Layer);
        SlopeAngle_R = Vector2.Angle(hit_R.normal, Vector2.left);
        hit_L = Physics2D.Raycast(transform.position, Vector2.left, rayLength, hit_Layer);
        SlopeAngle_L = Vector2.Angle(hit_L.normal, Vector2.right);

        //抓射線
        Debug.DrawRay(transform.position, Vector2.down * rayLength, Color.red);
        Debug.DrawRay(transform.position, Vector2.up * rayLength, Color.blue);
        Debug.DrawRay(transform.position, Vector2.right * rayLength, Color.green);
        Debug.DrawRay(transform.position, Vector2.left * rayLength, Color.yellow);

        // A wall on exactly one side plus ground below follows that wall's normal, while no side
        // hits or both side hits follow the ground normal. Without a down hit, rotation is
        // untouched.
        if (hit_L.collider != null && hit_R.collider == null && hit_D.collider != null)
        {
            // RotateTowards turns transform.up by at most 0.025 radians (about 1.4 degrees) per
            // call, with no length change, so the tilt eases in over steps; matching a 30-degree
            // slope takes about 21 steps.
            Slope_L = Vector3.RotateTowards(transform.up, hit_L.normal, 0.025f, 0.0f); //requires Vector3: from, to, maxRadiansDelta, magnitude
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_L);    //rotates whole object along calculated vector
        }
        else if (hit_L.collider == null && hit_R.collider != null && hit_D.collider != null)
        {
            Slope_R = Vector3.RotateTowards(transform.up, hit_R.normal, 0.025f, 0.0f); //requires Vector3: from, to, maxRadiansDelta, magnitude
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_R);    //rotates whole object along calculated vector
        }
        else if (hit_L.collider == null && hit_R.collider == null && hit_D.collider != null)
        {
            Slope_D = Vector3.RotateTowards(transform.up, hit_D.normal, 0.025f, 0.0f); //requires Vector3: from, to, maxRadiansDelta, magnitude
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_D);    //rotates whole object along calculated vector
        }
        else if (hit_L.collider != null && hit_R.collider != null && hit_D.collider != null)
        {
            Slope_D = Vector3.RotateTowards(transform.up, hit_D.normal, 0.025f, 0.0f); //requires Vector3: from, to, maxRadiansDelta, magnitude
            transform.rotation = Quaternion.FromToRotation(Vector3.up, Slope_D);    //rotates whole object along calculated vector
        }

    }
    


    void VerticalCollision()
    {//垂直RayCast
        // Down rays start at BottomLeft and step right by verticalRaySpacing, and Vector2.up *
        // -rayLength points down. Up rays mirror this from TopRight, stepping left.
        for (int i = 0; i < verticalRayCount; i++)
        {
            Debug.DrawRay(raycastOrigings.BottomLeft + (Vector2.right * verticalRaySpacing * i), Vector2.up * -rayLength, Color.red);//畫線
            hit_down[i] = Physics2D.Raycast(raycastOrigings.BottomLeft + (Vector2.right * verticalRaySpacing * i), Vector2.up * -rayLength, rayLength, hit_Layer);//做出射線

            Debug.DrawRay(raycastOrigings.TopRight + (Vector2.left * verticalRaySpacing * i), Vector2.down * -rayLength, Color.blue);//畫線
            hit_up[i] = Physics2D.Raycast(raycastOrigings.TopRight + (Vector2.left * verticalRaySpacing * i), Vector2.down * -rayLength, rayLength, hit_Layer);//做出射線

            // For each index an up hit takes precedence, so SlopeAngle_D only updates where the
            // paired up ray missed.
            if (hit_up[i].collider != null)
            {
                SlopeAngle_U = Vector2.Angle(hit_up[i].normal, Vector2.down);
                print("上方角度=" + SlopeAngle_U.ToString("0.0"));
            }
            else if (hit_down[i].collider != null)
            {
                SlopeAngle_D = Vector2.Angle(hit_down[i].normal, Vector2.up);
                print("下方角度=" + SlopeAngle_D.ToString("0.0"));
            }
        }
        //水平RayCast
        for (int j = 0; j < horizontalRayCount; j++)
        {

            // Vector2.left * -rayLength points right, so these right-side rays rise from
            // BottomRight, while the left rays descend from TopLeft.
            Debug.DrawRay(raycastOrigings.BottomRight + (Vector2.up * horizontalRaySpacing * j), Vector2.left * -rayLength, Color.green);//畫線
            hit_right[j] = Physics2D.Raycast(raycastOrigings.BottomRight + (Vector2.up * horizontalRaySpacing * j), Vector2.left * -rayLength, rayLength, hit_Layer);//做出射線

            Debug.DrawRay(raycastOrigings.TopLeft + (Vector2.down * horizontalRaySpacing * j), Vector2.right * -rayLength, Color.yellow);//畫線
            hit_left[j] = Physics2D.Raycast(raycastOrigings.TopLeft + (Vector2.down * horizontalRaySpacing * j), Vector2.right * -rayLength, rayLength, hit_Layer);//做出射線

            if (hit_left[j].collider != null)
            {
                SlopeAngle_L = Vector2.Angle(hit_left[j].normal, Vector2.right);
                print("左方角度=" + SlopeAngle_L.ToString("0.0"));
            }
            else if (hit_right[j].collider != null)
            {
                SlopeAngle_R = Vector2.Angle(hit_right[j].normal, Vector2.left);
                print("右方角度=" + SlopeAngle_R.ToString("0.0"));
            }
        }
    }
    void CalculateRaySpacing()
    {//換算要幾根射線
        Bounds bounds = m_collider.bounds;
        // Expanding by a negative amount shrinks the box by skinWidth on each side, so a 1-by-1
        // collider becomes 0.8 by 0.8.
        bounds.Expand(skinWidth * -2);

        horizontalRayCount = Mathf.Clamp(horizontalRayCount, 2, int.MaxValue);
        verticalRayCount = Mathf.Clamp(verticalRayCount, 2, int.MaxValue);

        // With 2 rays the spacing equals the whole inset span, 0.8 in that example, which puts the
        // rays at both inset corners.
        horizontalRaySpacing = bounds.size.y / (horizontalRayCount - 1);
        verticalRaySpacing = bounds.size.x / (verticalRayCount - 1);
    }
    void UpdateRaycastOrigins()
    {//畫RayCast長度

        Bounds bounds = m_collider.bounds;
        bounds.Expand(skinWidth * -2);

        // Corners of the inset bounds; storing them in Vector2 fields drops z.
        raycastOrigings.BottomLeft = new Vector3(bounds.min.x, bounds.min.y, bounds.min.z);
        raycastOrigings.BottomRight = new Vector3(bounds.max.x, bounds.min.y, bounds.min.z);
        raycastOrigings.TopLeft = new Vector3(bounds.min.x, bounds.max.y, bounds.min.z);
        raycastOrigings.TopRight = new Vector3(bounds.max.x, bounds.max.y, bounds.min.z);
       
    }
    /// <summary>
    /// The four inset corner points that VerticalCollision offsets along each edge to place its
    /// rays.
    /// </summary>
    private struct RaycastOrigings
    {
        public Vector2 TopRight;
        public Vector2 TopLeft;
        public Vector2 BottomRight;
        public Vector2 BottomLeft;
    }
}
