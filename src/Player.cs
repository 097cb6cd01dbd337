using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cammt.Core;
using DG.Tweening;
using MoreMountains.NiceVibrations;
using Cammt.Common;

/// <summary>
/// Moves the penguin sideways by the horizontal drag distance measured from where the touch began.
/// </summary>
public class Player : MonoBehaviour
{
    public static Player m_Instance;
    public float speed = 10f;           // độ nhạy của sự di chuyển
    public float rotate_Speed = 10f;

    [SerializeField, Range(-90, 90)]
    private float minAngleZ = -45;
    [SerializeField, Range(-90, 90)]
    private float maxAngleZ = 45;
    [Range(-10, 10)]
    public float minX = -4.1f;
    [Range(-10, 10)]
    public float maxX = 4.30f;

    [SerializeField]
    private Penguin penguin;

    [SerializeField]
    private Surf surf;

    public float speedTurn = 5f;

    [SerializeField]
    private MovementType typeMove = MovementType.MOBILE;

    [SerializeField]
    private Rigidbody2D m_Rigibody;

    [SerializeField]
    private Camera m_Camera;

    public Transform m_ThisTransform;

    [SerializeField]
    public bool canMove;

    private Vector3 firstTouch;
    private Vector3 lastTouch;

    private Vector3 lastPlayerPosition;

    public ParticleSystem m_EffectExplosion;
    public GameObject m_Shield;

    public bool m_useScaleAsSize = true;
    public float m_radius = 0.1f;
    public float m_strength = 1f;
    public static Player Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = FindObjectOfType<Player>();
            }
            return m_Instance;
        }

    }

    private void Start()
    {
        DetectControl();
        PrepareToPlay();
    }
    public float GetRadius()
    {
        //Use transform.scale as radius
        if (m_useScaleAsSize)
        {
            // With the scale used as size, the radius is the larger of the world X and Y scale.
            return Mathf.Max(transform.lossyScale.x, transform.lossyScale.y);
        }

        return m_radius;
    }
    private void Update()
    {
        // Movement is blocked whenever the game speed is zero, which also overrides the flag set
        // by the intro tween.
        canMove = Game.Instance.GetSpeed() != 0;
        ApplyControl();      // Tạo sự tương tác của người chơii với game 

    }

    private void FixedUpdate()
    {
        // Position follows input here in FixedUpdate, while input itself is read in Update.
        UpdatePositionX();          // Cập nhật vị trí trên trục Ox
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == Tags.obstacle)
        {
            Dead();
        }
    }

    private void Dead()
    {
        canMove = false;
        // Game plays the death effect and sound and opens the continue dialogue; the player object
        // stays for a revival.
        Game.Instance.PlayerDead();

    }

    /// <summary>
    /// Giúp cho vị trí của người chơi dựa vào. Vị trí của người chơi trên màn hình
    /// </summary>
    /// <param name="position"></param>
    /// <returns></returns>
    Vector3 GetHitScreen(Vector3 position)
    {
        return m_Camera.ScreenToWorldPoint(position);
    }

    float GetDistance(Vector2 first, Vector2 last)
    {
        // Only the X values of the two world points are compared, giving a signed sideways drag in
        // world units.
        return m_Camera.ScreenToWorldPoint(last).x - m_Camera.ScreenToWorldPoint(first).x;
    }

    /// <summary>
    /// Cập nhật vị của player theo trục Ox
    /// </summary>
    void UpdatePositionX()
    {
        //Kiểm tra trả lại giá trị Vector3.zero
        if (firstTouch == Vector3.zero || lastTouch == Vector3.zero)
        {
            DefaultRotation();
            return;
        }

        float distance = GetDistance(firstTouch, lastTouch);
        // The offset is added to the position saved when the touch began, not to the current one,
        // so sliding the finger back returns the player to where it started.
        float positionX = lastPlayerPosition.x + distance;
        //Giới hạn di chuyển
        positionX = Mathf.Clamp(positionX, minX, maxX);

        //Cập nhật xoay khi di chuyển
        RotateFollowX(positionX - m_ThisTransform.position.x);

        //Cập nhật vị trí
        m_ThisTransform.DOMoveX(positionX, Time.deltaTime * speed, false);
    }

    /// <summary>
    /// Xoay char dựa vào deltaX
    /// </summary>
    /// <param name="deltaX"></param>
    void RotateFollowX(float deltaX)
    {
        // deltaX is multiplied by minAngleZ, which is negative: with -45, a shift of 0.5 to the
        // right gives -22.5 degrees, and any shift of 1 or more reaches the limit.
        float angleZ = Mathf.Clamp(deltaX * minAngleZ, minAngleZ, maxAngleZ);
     
        penguin.Rotation(speedTurn, angleZ);
        surf.UpdateRotation(speedTurn, angleZ);
        // The tween time is a single frame's delta, so each call starts a short tween that the
        // next frame replaces.
        m_ThisTransform.DORotate(angleZ * Vector3.forward, Time.deltaTime * rotate_Speed);   // quay đến một góc angleZ
            
    }

    /// <summary>
    /// Thiết lập input
    /// </summary>
    void DetectControl()
    {

        // This always forces touch input, so the serialized value and PcControl are never used.
        typeMove =  MovementType.MOBILE;
        
    }

    /// <summary>
    /// Tạo điều kiện để chơi
    /// </summary>
    private void PrepareToPlay()
    {
        
        firstTouch = Vector3.zero;
        lastTouch = Vector3.zero;
        canMove = false;


        if (m_ThisTransform == null)    // kiểm tra chỉ số m_ThisTransform có bằng null
        {
          
            m_ThisTransform = transform;    // thì gán cho nó component transform
        }
        if (m_Camera == null)       // tương tự kiểm tra component camera
        {
            m_Camera = Camera.main;     // thì gán  biến m_Camera = camera chính
        }
        // The tween allows input when this 3 second intro move to (0, -5) ends, but Update sets
        // canMove from the game speed every frame.
        m_ThisTransform.DOMove(new Vector3(0, -5, 0), 3f).OnComplete(() => { canMove = true; }).SetEase(Ease.InOutBack);	// component transform chuyển đến vị trí mới trong 3 giây và cho nó cho phep di chuyển

    }

    /// <summary>
    /// Input event
    /// </summary>
    private void ApplyControl()
    {
        if (!canMove)
        {
            
            return;

        }


        switch (typeMove)       //dựa vào người chơi tương tác game = phím socs, hay màn hình cảm ứng
        {
            case MovementType.PC:

                PcControl();

                break;
            case MovementType.MOBILE:

                MobileControl();

                break;
        }

    }

    private void PcControl()
    {
     
        if (Input.GetMouseButtonDown(0))     //nếu người chơi nhấn chuột
        {
            firstTouch = Input.mousePosition;       //chỉ số firsttouch là vị trí mới nhất của con chuột
            lastPlayerPosition = m_ThisTransform.position;      // lưu vị trí hiện tại của player
        }
        if (Input.GetMouseButtonUp(0))     // nếu thả tay mouse
        {
            Reset();        // khôi phục lại trạng thái ban đầu
        }
        // Any movement away from the press point is recorded; the position on press stays zero
        // until the mouse moves.
        if (Input.GetMouseButton(0) && Input.mousePosition != firstTouch)   // nếu nhấn và con chuột ko ở vị trí firsttouch
        {
            lastTouch = Input.mousePosition;        //lastToush lấy vị trí mới nhất của chuột
        }
    }

    private void MobileControl()
    {
        if (Input.touchCount>0)     // có phần tử nào đang chạm vào màn hình
        {
            // Only the first finger is read, so a second finger cannot take over the steering.
            Touch touch = Input.GetTouch(0);    // lấy 1 phan tử  vị trí 0
        
            switch (touch.phase)        // chuyển đổi phân loại 1 touch
            {
                case TouchPhase.Began:   // trường hợp bắt đầu chạm
                    firstTouch = touch.position;    // vị trí mới nhất touch
                    lastPlayerPosition = m_ThisTransform.position;  // lưu vị trí hiện tại của player
                    break;
                case TouchPhase.Ended: 
                    Reset();        // hoàn tác lại trạng thái player
                    
                    break;
                case TouchPhase.Moved: // chạm và di chuyển
                    // The touch position is compared against firstTouch with its Z value dropped,
                    // since touch positions are 2D.
                    if (touch.position != new Vector2(firstTouch.x,firstTouch.y))    // vị trí mới nhất trái ngược vị trí đầu
                    {
                        lastTouch = touch.position;      // lastToush lấy vị trí mới nhất của tphone
                    }
                    break;
            }
        }
       
    }

    /// <summary>
    /// Khôi phục
    /// </summary>
    private void Reset()
    {
        // The current position is saved first so the next drag starts from where this one stopped.
        lastPlayerPosition = m_ThisTransform.position;  // lưu vị trí hiện tại của player
        ResetTouch();   // đổi vị trí của firstToush,lastTouch thành Vector3.zero
        DefaultRotation();  // trả player về trạng thái thẳng đứng
    }

    private void ResetTouch()
    {
        firstTouch = Vector3.zero;  
        lastTouch = firstTouch;
    }

    private void DefaultRotation()
    {
        m_ThisTransform.DORotate(Vector3.zero, rotate_Speed * Time.deltaTime);
    }
    public void PlayerDieEffectNSound()
    {
       
        m_EffectExplosion.Play();
        surf.gameObject.SetActive(false);
        penguin.gameObject.SetActive(false);
        SoundManager.Instance.SoundPenguineExplosion();

    }
  
    IEnumerator PlayerRevivalAction()
    {

        surf.gameObject.SetActive(true);
        penguin.gameObject.SetActive(true);
        m_Shield.SetActive(true);
        SoundManager.Instance.SoundPenguineRevival();
        // The surf collider is turned off for the 3 seconds the shield is shown, so the player
        // cannot die again straight after a revival.
        PolygonCollider2D col = surf.GetComponent<PolygonCollider2D>();
        col.enabled = false;
        yield return new WaitForSeconds(3f);
        m_Shield.SetActive(false);
        col.enabled = true;
    }
    public void PlayerRevival()
    {
        StartCoroutine(PlayerRevivalAction());
    }

}
