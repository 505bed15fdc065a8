/*
 * Moves a 2D character from player input. OnMove stores the input vector, and Update turns it into
 * horizontal velocity every frame and faces the sprite toward the direction of travel. OnJump
 * allows one ground jump plus one air jump, tracked by canDoubleJump, which landing on Ground
 * clears. Animator flags and two dust particle systems follow these states, and touching a trigger
 * tagged Coins adds one to cn's count.
 */
using UnityEngine.InputSystem;
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    Vector2 moveInput;
    Rigidbody2D myRigidBody;
    Animator myAnimator;
    CapsuleCollider2D myCapsuleCollider;
    /// <summary>
    /// Set by a ground jump and cleared by the air jump or by landing, so there is one extra jump
    /// per time in the air.
    /// </summary>
    bool canDoubleJump;
    [SerializeField] float moveSpeed = 5f;
    [SerializeField] float jumpSpeed = 7f;
    [SerializeField] ParticleSystem jumpdust;
    [SerializeField] ParticleSystem followDust;
    public Coins cn;
    void Start()
    {
        myRigidBody = GetComponent<Rigidbody2D>();
        myAnimator = GetComponent<Animator>();
        myCapsuleCollider = GetComponent<CapsuleCollider2D>();
    }

    void Update()
    {
        Run();
        FlipSprite();
    }
    void OnMove(InputValue value)
    {
        moveInput = value.Get<Vector2>();
        Debug.Log(moveInput);
    }
    void OnJump(InputValue value)
    {
        // Being grounded means touching the Ground layer, so a press while touching always takes
        // this branch.
        if (myCapsuleCollider.IsTouchingLayers(LayerMask.GetMask("Ground")))
        {
            Jump();
            canDoubleJump = true;
            myAnimator.SetBool("isJumping", true);
            myAnimator.SetBool("isDoubleJumping", false);
            CreateJumpDust();
        }
        else if (canDoubleJump && value.isPressed)
        {
            // The air jump needs the flag set, and value.isPressed skips button-release events.
            Jump();
            canDoubleJump = false;
            myAnimator.SetBool("isJumping", false);
            myAnimator.SetBool("isDoubleJumping", true);
            CreateJumpDust();
        }
    }
    void Jump()
    {
        // Replaces the vertical speed instead of adding to it, so the air jump gives the same
        // upward speed however fast the body is falling.
        myRigidBody.velocity = new Vector2(myRigidBody.velocity.x, jumpSpeed);
    }
    void Run()
    {
        // Keeps the y velocity from gravity and sets the x speed each frame, e.g. input x 0.5 at
        // moveSpeed 5 gives 2.5.
        Vector2 playerVelocity = new Vector2(moveInput.x * moveSpeed, myRigidBody.velocity.y);
        myRigidBody.velocity = playerVelocity;
        bool isRunning = Mathf.Abs(myRigidBody.velocity.x) > Mathf.Epsilon;
        myAnimator.SetBool("isRunnig", isRunning);
        bool isOnGround = myCapsuleCollider.IsTouchingLayers(LayerMask.GetMask("Ground"));
        if (isRunning && isOnGround)
        {
            CreateFollowDust();
        }
        else StopFollowDust();
    }
    void FlipSprite()
    {
        if (Mathf.Abs(myRigidBody.velocity.x) > Mathf.Epsilon)
        {
            // Mathf.Sign gives 1 or -1 for the x scale; when standing still, the last facing is
            // kept.
            transform.localScale = new Vector2(Mathf.Sign(myRigidBody.velocity.x), 1f);
        }
    }
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.layer == LayerMask.NameToLayer("Ground"))
        {
            canDoubleJump = false;
            myAnimator.SetBool("isJumping", false);
            myAnimator.SetBool("isDoubleJumping", false);
            CreateJumpDust();
        }
    }
    void OnCollisionExit2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            StopJumpDust();
        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="Coins")
        {
            // cn must be set; the coin object is destroyed before the count goes up.
            Destroy(other.gameObject);
            cn.coinsCount=cn.coinsCount+1;
        }
    }
    public void CreateJumpDust()
    {
        jumpdust.Play();
    }
    public void StopJumpDust()
    {
        jumpdust.Stop();
    }
    public void CreateFollowDust()
    {
        followDust.Play();
    }
    public void StopFollowDust()
    {
        followDust.Stop();
    }
}
