/*
 * Moves the runner. Each frame while the game is not over, it moves the object forward by
 * speedMoveForvard times the global speed multiplier, reads swipe gestures and eases x toward a
 * lane target. The direction of a drag picks a lane shift, a jump or a roll. Touching ground
 * resets jumping, and touching an obstacle ends the game unless god is set, a flag the shield and
 * turbo components switch on and off. Alive plays a stand-up animation, briefly adds a wide
 * trigger sphere with OnPlayerAlive, then resumes play.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerMoveVer3 : MonoBehaviour
{
    /// <summary>
    /// Only x is used for steering; Update keeps the current y and z. Right and Left change it by
    /// stepDistance within maxLeftRoad and maxRightRoad.
    /// </summary>
    public Vector3 wantedPosition;
    Vector3 myPosition;
    /// <summary>
    /// Lerp factor per second toward wantedPosition.x. With 4 at 60 fps, each frame closes about
    /// 6.7% of the remaining gap.
    /// </summary>
    public float positionDamping = 4;
    public float stepDistance = 1.4f;
    public int maxLeftRoad = -100;
    public int maxRightRoad = 100;

    //====JUMP
    bool doJump;
    float jumpPreviousPos;       // Высота на момент прыжка
    public float jumpHeight;         // Высота, на которую должен подпрыгнуть
    public float jumpSpeed;          // Скорость прыжка

    /// <summary>
    /// Counts jump gestures since the last ground contact. Only the first one applies force, and a
    /// collision with the ground resets it.
    /// </summary>
    private int jumpCounter;

    public float speedMoveForvard;

    [HideInInspector]
    public bool god;

    //====

    float startX;
    float startY;
    float finishX;
    float finishY;
    Animator animator;
    public AnimState animState;    // Состояние аниматора
    GameObject obstacleZoneWhereAmINow;

    Controller controller;

    private Vector2 touchDeltaPosition;

    private Vector2 currentPos;
    /// <summary>
    /// Set when the button is pressed and cleared once a gesture acts or the button is released, so
    /// one drag triggers at most one action.
    /// </summary>
    private bool activeInput;

    #region==========    Main

    void Start()
    {
        // x starts at 0 whatever the current x is, so the player eases toward the lane at 0 during
        // the first frames.
        wantedPosition = new Vector3(0, transform.position.y, transform.position.z);
        controller = FindObjectOfType<Controller>();
        animator = GetComponent<Animator>();
        animator.SetInteger("state", 0);
    }

    void Update()
    {
        if (!StaticParams.isGameOver)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * speedMoveForvard * StaticParams.speedMultiplyer);
            // animState follows layer 0 of the Animator only for Run and JumpLoop. In any other
            // state it keeps whatever Right, Left, Jump or a roll last set.
            if (animator.GetCurrentAnimatorStateInfo(0).IsName("Run"))
            {
                animState = AnimState.run;
            }
            else if (animator.GetCurrentAnimatorStateInfo(0).IsName("JumpLoop"))
            {
                animState = AnimState.jumpLoop;
            }
            DirectionAngleInput();
            myPosition = transform.position;
            // Only the x of the lerp result is applied; y and z stay under physics and the forward
            // movement.
            myPosition = Vector3.Lerp(myPosition, wantedPosition, positionDamping * Time.deltaTime);
            transform.position = new Vector3(myPosition.x, transform.position.y, transform.position.z);
        }
    }

    #endregion==================


    #region==========================Input on degree

    
    /// <summary>
    /// Compares the current pointer with the press point. A horizontal offset beyond 20 pixels is
    /// checked first, and only then a vertical one. GetAngle gives the same angle for mirrored left
    /// and right drags, so each branch reads the angle's sign according to the direction of dx.
    /// </summary>
    private void DirectionAngleInput()
    {
        if (Input.GetMouseButtonDown(0))
        {
            currentPos = Input.mousePosition;
            activeInput = true;
        }

        if (Input.GetMouseButton(0) && activeInput)
        {
            float Angle = GetAngle(currentPos, Input.mousePosition);
            // Example: a drag of (+30, +40) gives an angle of 53.1, which means Jump. A drag of
            // (-30, +40) gives -53.1, which lands in the left branch's Angle <= -45 case and also
            // means Jump.
            if ((Input.mousePosition.x - currentPos.x) > 20)
            {
                if (Angle < 45 && Angle > -45)
                {
                    Right();
                    activeInput = false;
                }
                else
                    if (Angle >= 45)
                {
                    Jump();
                    activeInput = false;
                }
                else     
                    if (Angle <= -45)
                {
                    // A roll plays the Roll animation and pushes the body down with an impulse of
                    // 6.
                    animator.Play("Roll");
                    animState = AnimState.roll;
                    GetComponent<Rigidbody>().AddForce(Vector3.down * 6f, ForceMode.Impulse);
                    activeInput = false;
                }
            }
            else
                if ((Input.mousePosition.x - currentPos.x) < -20)
            {
                if (Angle < 45 && Angle > -45)
                {
                    Left();
                    activeInput = false;
                }
                else
                    if (Angle >= 45)
                {
                    animator.Play("Roll");
                    animState = AnimState.roll;
                    GetComponent<Rigidbody>().AddForce(Vector3.down * 6f, ForceMode.Impulse);
                    activeInput = false;
                }
                else
                    if (Angle <= -45)
                {
                    Jump();
                    activeInput = false;
                }
            }
            else
                if ((Input.mousePosition.y - currentPos.y) > 20)
            {
                if ((Input.mousePosition.x - currentPos.x) >= 0)
                {
                    if (Angle > 45 && Angle <= 90)
                    {
                        Jump();
                        activeInput = false;
                    }
                    else
                        if (Angle <= 45 && Angle >= -45)
                    {
                        Right();
                        activeInput = false;
                    }
                }
                else
                    if ((Input.mousePosition.x - currentPos.x) < 0)
                {
                    if (Angle < -45 && Angle >= -90)
                    {
                        Jump();
                        activeInput = false;
                    }
                    else
                        if (Angle >= -45)
                    {
                        Left();
                        activeInput = false;
                    }
                }
            }
            else
                if ((Input.mousePosition.y - currentPos.y) < -20)
            {
                if ((Input.mousePosition.x - currentPos.x) >= 0)
                {
                    if (Angle >= -90 && Angle < -45)
                    {
                        animator.Play("Roll");
                        animState = AnimState.roll;
                        GetComponent<Rigidbody>().AddForce(Vector3.down * 6f, ForceMode.Impulse);
                        activeInput = false;
                    }
                    else
                        if (Angle >= -45)
                    {
                        Right();
                        activeInput = false;
                    }
                }
                else
                    if ((Input.mousePosition.x - currentPos.x) < 0)
                {
                    if (Angle > 45 && Angle <= 90)
                    {
                        animator.Play("Roll");
                        animState = AnimState.roll;
                        GetComponent<Rigidbody>().AddForce(Vector3.down * 6f, ForceMode.Impulse);
                        activeInput = false;
                    }
                    else
                        if (Angle <= 45)
                    {
                        Left();
                        activeInput = false;
                    }
                }
            }
        }
        // Releasing the button cancels a drag that triggered nothing.
        if (Input.GetMouseButtonUp(0))
        {
            activeInput = false;
        }
    }

    /// <summary>
    /// Returns the angle in degrees, from -90 to 90, of the line between the two points. Points
    /// (30, 30) apart give 45. Left or right direction is lost and must be taken from dx.
    /// </summary>
    public static float GetAngle(Vector3 from, Vector3 to)
    {
        float dy, dx, tan;

        dy = (to.y - from.y);
        dx = (to.x - from.x);

        // dx of 0 gives ±infinity, which Atan maps to ±90. If dy is also 0 the result is NaN,
        // which no range check in DirectionAngleInput accepts.
        tan = dy / dx;

        return RadToDegree(Mathf.Atan(tan));
    }

    public static float RadToDegree(float radians)
    {
        return radians * 180 / (float)System.Math.PI;
    }
    #endregion==================
    //MOVEMENTS

    void Right()
    {
        // The check uses the target before the step, so repeated swipes queue steps, and the final
        // target can pass maxRightRoad by less than one stepDistance.
        if ( wantedPosition.x < maxRightRoad)
        {
            // y and z are refreshed from the transform, but Update uses only x.
            wantedPosition = new Vector3(wantedPosition.x + stepDistance, transform.position.y, transform.position.z);
            animator.Play("JumpRight");
            animState = AnimState.right;
            if (SoundEffectsController.instance)
            {
                SoundEffectsController.Play_ByType(AuType.slide);
            }
            return;
        }      
        else
        {
            return;
        }
    }

    void Left()
    {
        
        // Same rule as Right, toward maxLeftRoad.
        if (wantedPosition.x > maxLeftRoad)
        {
            if (SoundEffectsController.instance)
            {
                SoundEffectsController.Play_ByType(AuType.slide);
            }
            wantedPosition = new Vector3(wantedPosition.x - stepDistance, transform.position.y, transform.position.z);
            animator.Play("JumpLeft");
            animState = AnimState.left;
            return;
        }
        else
        {
            return;
        }

    }

    /// <summary>
    /// Every jump gesture counts and sets animState to jumpLoop. Force is applied only when the
    /// counter was 0, so there is no second jump before touching ground again.
    /// </summary>
    void Jump()
    {
        jumpCounter++;
        animState = AnimState.jumpLoop;
        if (jumpCounter < 2)
        {
            if (SoundEffectsController.instance)
            {
                SoundEffectsController.Play_ByType(AuType.slide);
            }
            // Clearing the velocity first gives every jump the same upward speed of 6.5 whatever
            // the fall speed; VelocityChange ignores mass.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().AddForce(Vector3.up * 6.5f, ForceMode.VelocityChange);
            animator.Play("JumpStart");
        }
    }

    /// <summary>
    /// Terrain and Plane contacts return early, so they never reach the obstacle check.
    /// </summary>
    private void OnCollisionEnter(Collision coll)
    {
        if (coll.gameObject.tag == "Terrain" || coll.gameObject.tag == "Plane")
        {
            jumpCounter = 0;
            if (animState != AnimState.roll && animState != AnimState.left && animState != AnimState.right && animState != AnimState.run) //  предотвращает запуск анимации при прыжке в слайд
            {
                animator.Play("JumpEnd");
            }
            return;
        }

        // Once the game is over, further obstacle hits are ignored.
        if (!StaticParams.isGameOver)
        {
            if (coll.gameObject.tag == "Obstacle")
            {
                if (!god)
                {
                    SoundEffectsController.Play_ByType(AuType.hit);
                    StaticParams.isGameOver = true;
                    animator.Play("fallToBack");
                    // The target z moves back by 10, but Update applies only x and does nothing
                    // while the game is over.
                    wantedPosition = new Vector3(wantedPosition.x, wantedPosition.y, wantedPosition.z - 10);
                    controller.GameOver();
                }
                else
                {
                    coll.gameObject.GetComponent<OnBonusGlobal>().AddToHidden();
                }
            }
        }
    }

    /// <summary>
    /// Coroutine, so the caller must start it. After 1.5 s it adds a trigger sphere of radius 15
    /// and an OnPlayerAlive, schedules both for removal 0.2 s later, and clears isGameOver so
    /// Update moves the player again.
    /// </summary>
    public IEnumerator Alive()
    {
        animator.Play("standUpFromBack");
        yield return new WaitForSeconds(1.5f);
        gameObject.AddComponent<SphereCollider>();
        GetComponent<SphereCollider>().radius = 15;
        GetComponent<SphereCollider>().isTrigger = true;
        gameObject.AddComponent<OnPlayerAlive>();
        Destroy(GetComponent<SphereCollider>(), 0.2f);
        Destroy(GetComponent<OnPlayerAlive>(), 0.2f);
        StaticParams.isGameOver = false;
        animator.Play("Run");
    }
}
