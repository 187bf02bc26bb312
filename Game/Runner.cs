using UnityEngine;

/// <summary>
/// The player of the runner (DASH) game. It runs right at runSpeed, which grows by
/// gradiualIncrease each second, jumps on the Jump button and scores for the distance run.
/// Trainer powers are set up at start and told each frame whether it is rising or falling, which
/// isRising and isFalling keep for the game's other reports.
/// </summary>
public class Runner : MonoBehaviour {

    public delegate void GameEvent();
    public event GameEvent DoJump;

    public float runSpeed = 5f;
    public float gradiualIncrease = 0.1f;
    public float correctRunIncrease = 0.5f;
    public float jumpHeight = 2f;
    public float gravity = 20f;
    public bool canjump = true;
    public bool knockDownSlows = true;
    public int skillCoef;
    public float distanceScore = 1f;
    public float multiplyer = 1f;
    public bool shoeGiveGems;
    public bool switchedHurt;
    public bool isUp;
    public bool isRising;
    public bool isFalling;

    public float score;
    public int gems;

    public bool hasShield;
    public bool hasMagnet;
    public bool isBoosting;
    public float boostDuration = 3f;

    float boostTimeLeft;
    float verticalSpeed;
    float groundY;

    void Start()
    {
        // The height at start is the ground the runner lands back on.
        groundY = transform.position.y;

        if (Globals.trainer != null)
        {
            Globals.trainer.initPowers(this);
            Globals.trainer.applyPowers(TrainerBasic.State.atStart, false, false, false);
        }
    }

    void Update()
    {
        if (Globals.pause)
        {
            return;
        }

        float dt = Time.deltaTime;

        if (Input.GetButtonDown("Jump") && canjump && !isUp)
        {
            jump();
        }

        // Vertical arc: the start speed sqrt(2 g h) peaks at jumpHeight, then gravity brings it
        // back to groundY.
        isRising = false;
        isFalling = false;
        if (isUp)
        {
            Vector3 pos = transform.position;
            pos.y += verticalSpeed * dt;
            verticalSpeed -= gravity * dt;
            if (pos.y <= groundY)
            {
                pos.y = groundY;
                verticalSpeed = 0f;
                isUp = false;
            }
            else if (verticalSpeed > 0f)
            {
                isRising = true;
            }
            else
            {
                isFalling = true;
            }
            transform.position = pos;
        }

        runSpeed += gradiualIncrease * dt;

        float distance = runSpeed * dt;
        Vector3 p = transform.position;
        p.x += distance;
        transform.position = p;
        AddScore(distance * distanceScore);

        if (isBoosting)
        {
            boostTimeLeft -= dt;
            if (boostTimeLeft <= 0f)
            {
                isBoosting = false;
            }
        }

        if (Globals.trainer != null)
        {
            Globals.trainer.applyPowers(TrainerBasic.State.onUpdate, false, isRising, isFalling);
        }
    }

    void jump()
    {
        isUp = true;
        verticalSpeed = Mathf.Sqrt(2f * gravity * jumpHeight);
        if (DoJump != null)
        {
            DoJump();
        }
    }

    /// <summary>
    /// Every score gain is multiplied by multiplyer.
    /// </summary>
    public void AddScore(float points)
    {
        score += points * multiplyer;
    }

    public void AddGem(int count)
    {
        gems += count;
    }

    public void giveShield()
    {
        hasShield = true;
    }

    public void removeShield()
    {
        hasShield = false;
    }

    public void startMagnet()
    {
        hasMagnet = true;
    }

    public void stopMagnet()
    {
        hasMagnet = false;
    }

    /// <summary>
    /// Boosted for boostDuration seconds of unpaused time; a new boost restarts the time. The
    /// boost is a state only and does not change runSpeed.
    /// </summary>
    public void goFast()
    {
        isBoosting = true;
        boostTimeLeft = boostDuration;
    }
}
