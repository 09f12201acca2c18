/*
 * Moves the camera toward one of two target transforms and adds a shake offset. Update reads
 * Keypad7 or Keypad9 to set the UI tab flag, and while the game is not paused it puts the camera
 * at the current target plus a random offset. LateUpdate then chooses target A or B from that
 * flag, eases the camera toward it on each axis whose gap exceeds the margin, and clamps the
 * result to the min/max box. The player field is shared: Start fills it from a tagged object,
 * LateUpdate replaces it, and the next shake reads whichever target was assigned last.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    /// <summary>
    /// Start overwrites xMargin and xSmooth in both of its branches, so whatever the Inspector
    /// holds for them is replaced.
    /// </summary>
    public float xMargin;
    public float yMargin;
    public float xSmooth = 30f;
    public float ySmooth = 30f;
    public float shakeDuration = 60f;
    public float max_shakeAmount=0.5f;
    public float min_shakeAmount=0f;
    public float decreaseFactor;
    /// <summary>
    /// If maxXAndY and minXAndY are both left at zero, TrackPlayer clamps the camera to the origin
    /// on both axes.
    /// </summary>
    public Vector2 maxXAndY;
    public Vector2 minXAndY;
    private Transform player;
    private Transform Camera_Target_A;
    private Transform Camera_Target_B;
    private Vector3 originalPos;

    private void Start()
    {
        player = GameObject.FindGameObjectWithTag("CameraFollowTarget").transform;
        Camera_Target_A = GameObject.Find("Camera_Target_A").transform;
        Camera_Target_B = GameObject.Find("Camera_Target_B").transform;

        if (UIManager.UI_instance.Camera_Tab_AB == false)//鏡頭專注角色
        {
            xMargin = 0f;//中心鎖定，不追隨角色
            xSmooth = 30f;//鏡頭反應緩慢
        }
        else//鏡頭平均追蹤
        {
            xMargin = 2f;//有誤差就開始追隨角色
            xSmooth=0.8f;//鏡頭反應快速
        }
    }

    bool CheckXMargin()
    {
        //回傳true直到角色到達限定區域後
        return Mathf.Abs(transform.position.x - player.position.x) > xMargin;
    }

    bool CheckYMargin()
    {
        //回傳true直到角色到達限定區域後
        return Mathf.Abs(transform.position.y - player.position.y) > yMargin;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad7))//鏡頭專注角色
        {           
            UIManager.UI_instance.Camera_Tab_AB = false;
        }

        if (Input.GetKeyDown(KeyCode.Keypad9))//鏡頭平均追蹤
        { 
            UIManager.UI_instance.Camera_Tab_AB = true;
        }

        if(UIManager.UI_instance.GamePaused == false)
        Camera_Shake();
    }

    private void LateUpdate()
    {
        if (UIManager.UI_instance.Camera_Tab_AB == false)
        {
            player = Camera_Target_A;
        }
        else
        {
            player = Camera_Target_B;
        }

        if (player != null)
        {
            TrackPlayer();
        }
    }

    private void Camera_Shake()
    {
        // Runs in Update, before LateUpdate, so it uses the target chosen in the previous frame.
        // On the first frame that is the CameraFollowTarget object.
        originalPos = player.position;

        // min_shakeAmount grows by 0.15 per second, so it takes about 3.3 s to pass the default
        // 0.5 cap. shakeDuration falls by decreaseFactor per second, so if decreaseFactor stays at
        // 0 the shake never ends.
        if (shakeDuration > 0)
        {
            if(min_shakeAmount < max_shakeAmount)
            {
                min_shakeAmount += Time.deltaTime * 0.15f;
            }
            // The -50 puts the camera 50 units behind the target in z, and TrackPlayer keeps that
            // z.
            Vector3 shake = new Vector3(Random.Range(-1f, 1f) * min_shakeAmount, Random.Range(-0.5f, 0.5f) * min_shakeAmount, -50);
            this.gameObject.transform.position = originalPos + shake;
            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            min_shakeAmount = 0f;
        }
    }

    private void TrackPlayer()
    {
        float TargetX = transform.position.x;
        float TargetY = transform.position.y;

        // Example: camera x 3, target x 5.5 and margin 2 give a gap of 2.5, so x moves. With
        // xSmooth 30 at 60 fps the Lerp factor is 0.5, giving 4.25. Lerp caps its factor at 1, so
        // larger values snap straight to the target.
        if (CheckXMargin())
        {
            TargetX = Mathf.Lerp(transform.position.x, player.position.x, xSmooth * Time.deltaTime);
        }

        if (CheckYMargin())
        {
            TargetY = Mathf.Lerp(transform.position.y, player.position.y, ySmooth * Time.deltaTime);
        }

        TargetX = Mathf.Clamp(TargetX, minXAndY.x, maxXAndY.x);
        TargetY = Mathf.Clamp(TargetY, minXAndY.y, maxXAndY.y);

        transform.position = new Vector3(TargetX, TargetY, transform.position.z);
    }
}
