/*
 * Gives a sprite a view cone that picks up the player and turns the sprite to face it. Each
 * FixedUpdate checks the player against viewDistance and half of viewFov around a forward
 * direction rotated by viewDirection. It turns the sprite round when the held target is behind it,
 * refreshes a timer while the target stays in the cone, and then counts the timer down. The target
 * is dropped once the timer reaches zero. m_SpriteForward and the renderer's flipX are shared
 * facing state, and SetFacingData updates them together.
 */
using UnityEngine;

public class LookBack : MonoBehaviour
{
    public Enemy Enemy_script;

    [Header("掃描設定")] [Tooltip("視錐前方的角度。 精靈的前面是0，後面是90，後面是180，依此類推")] [Range(0, 360)]
    public float viewDirection;
    [Range(0, 360)] public float viewFov;
    [Range(0, 100)] public float viewDistance;
    [Tooltip("在視錐中沒有目標的時間（以秒為單位）")]
    public float timeBeforeTargetLost = 1f;

    [Tooltip("如果Sprite應該面向左，則選中此框。否則，請禁用")]
    public bool spriteFaceLeft = false;
    protected SpriteRenderer m_SpriteRenderer;

    public Transform m_Target;
    protected Vector3 m_TargetShootPosition;
    protected float m_TimeSinceLastTargetView;

    protected Vector2 m_SpriteForward;

    private void Awake()
    {
        m_SpriteRenderer = GetComponent<SpriteRenderer>();
        // A flipX already set in the scene reverses the starting forward direction.
        m_SpriteForward = spriteFaceLeft ? Vector2.left : Vector2.right;

        if (m_SpriteRenderer.flipX)
        {
            m_SpriteForward = -m_SpriteForward;
        }
    }

    private void FixedUpdate()
    {
        ScanForPlayer();
        OrientToTarget();
        CheckTargetStillVisible();
        UpdateTimers();
    }

    void UpdateTimers()
    {
        if (m_TimeSinceLastTargetView > 0)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so a 1 s timeout lasts 50
            // steps at the default 0.02 s step.
            m_TimeSinceLastTargetView -= Time.deltaTime;
        }
    }

    /// <summary>
    /// Sets flipX and m_SpriteForward together: facing -1 turns left, 1 turns right, and any other
    /// value leaves both unchanged.
    /// </summary>
    public void SetFacingData(int facing)
    {
        // Sprite faces RIGHT by default
        if (facing == -1)
        {
            m_SpriteRenderer.flipX = !spriteFaceLeft;
            
            m_SpriteForward = spriteFaceLeft ? Vector2.right : Vector2.left;
        }
        else if (facing == 1)
        {
            m_SpriteRenderer.flipX = spriteFaceLeft;
            
            m_SpriteForward = spriteFaceLeft ? Vector2.left : Vector2.right;
        }
    }

    public void ScanForPlayer()
    {
        // how far is the target from me?
        Vector3 targetOffset = PlayerControl.player_ctrl.transform.position - transform.position;

        // Comparing squared lengths avoids a square root. A player exactly at viewDistance counts
        // as out of range.
        if (targetOffset.sqrMagnitude >= (viewDistance * viewDistance))
        {                               
            return;
        }
        
        // The sign taken from the forward x mirrors the cone, so a given viewDirection tilts it
        // the same vertical way whether the sprite faces left or right.
        var viewDir = Quaternion.Euler(0, 0, spriteFaceLeft ? Mathf.Sign(m_SpriteForward.x) * -viewDirection : Mathf.Sign(m_SpriteForward.x) * viewDirection) * m_SpriteForward;

        // 視角偵測(找到player)
        if (Vector3.Angle(viewDir, targetOffset) > viewFov * 0.5f)
        {
            // With viewFov 90, a player more than 45 degrees off the view direction ends the scan
            // here.
            return;
        }

        m_Target = PlayerControl.player_ctrl.transform;
        m_TimeSinceLastTargetView = timeBeforeTargetLost; 
    }

    public void OrientToTarget()
    {
        if (m_Target == null)
        {
            return;
        }

        // Only a target behind the sprite's forward turns it round to face the target.
        if (Vector2.Dot(m_Target.position - transform.position, m_SpriteForward) < 0)
        {
            // A forward x of 1 gives facing -1, which turns the sprite to the other side.
            // Enemy_script.Flip is called in the same step.
            SetFacingData(Mathf.RoundToInt(-m_SpriteForward.x));
            Enemy_script.Flip();
        }

    }

    public void CheckTargetStillVisible()
    {
        if (m_Target == null)
        {
            return;
        }

        Vector3 targetOffset = m_Target.position - transform.position;


        if (targetOffset.sqrMagnitude < viewDistance * viewDistance)
        {
            // This cone is built without the per-side sign used in ScanForPlayer; it is mirrored
            // through flipX instead.
            var viewDir = Quaternion.Euler(0, 0, spriteFaceLeft ? -viewDirection : viewDirection) * m_SpriteForward;
            if (m_SpriteRenderer.flipX)
            {
                viewDir.x = -viewDir.x;
            }

            if (Vector3.Angle(viewDir, targetOffset) <= viewFov * 0.5f)
            {
                m_TimeSinceLastTargetView = timeBeforeTargetLost;
            }
        }

        // The target is kept until the timer reaches zero, even while it is out of view.
        if (m_TimeSinceLastTargetView <= 0.0f)
        {
            m_Target = null;
        }
    }

}
