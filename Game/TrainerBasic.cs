/*
 * Base for a trainer power that applies an Effect to the Runner when game events arrive. init
 * stores the runner and calls setUpTests, which turns the activeStates and removeStates arrays
 * into flags and picks one main state. TrainerData.applyPowers then passes each event to
 * handleEvent, which applies or removes the effect when the event is the main state and the jump
 * and ground conditions match. Subclasses override applyEffect and removeEffect for their own
 * effects, or setUpTests for one-off changes at setup.
 */
using UnityEngine;

public abstract class TrainerBasic : TrainerEffect {

    public enum State
    {
        atStart,
        onHurt,
        afterAttack,
        afterSuper,
        onGem, 
        onDoubleJump,
        onGround,
        notOnGround,
        onJump,
        onFall,
        onUpdate
    }
    public enum Effect
    {
        none,
        permshield,
		shield,
		magnet,
        doublegem,
        gem,
        increasespeed,
        descreasespeed,
        multiplyer,
        points,
        boost,
        skilllevel
    }

    /// <summary>
    /// The effect that handleEvent passes to applyEffect and removeEffect.
    /// </summary>
    public Effect effect;
    public bool isSpecial;
    public bool andActiveStates; 

    /// <summary>
    /// One event state, which becomes the main state, plus optional jump and ground conditions that
    /// must match for the effect to apply.
    /// </summary>
    public State[] activeStates;
    /// <summary>
    /// Jump and ground conditions that remove the effect; they are checked only for onUpdate
    /// events.
    /// </summary>
    public State[] removeStates;
    int x;

    /// <summary>
    /// Keeps its default, atStart, until setUpTests finds a listed event state, so a subclass that
    /// overrides setUpTests without calling base reacts to atStart events.
    /// </summary>
    State objectsMainState;

    /// <summary>
    /// Condition flags read from activeStates; handleEvent has parameters with the same names, so
    /// it reaches these fields through this.
    /// </summary>
    bool onDoubleJump, onJump, onFall, onGround, notOnGround;

    bool onDoubleJumpremove, onJumpremove, onFallremove, onGroundremove, notOnGroundremove;

    protected Runner player;

    public virtual void setUpTests()
    {
        onDoubleJump = activeContains(State.onDoubleJump);
        onJump = activeContains(State.onJump);
        onFall = activeContains(State.onFall);
        onGround = activeContains(State.onGround);
        notOnGround = activeContains(State.notOnGround);

        onDoubleJumpremove = removeContains(State.onDoubleJump);
        onJumpremove = removeContains(State.onJump);
        onFallremove = removeContains(State.onFall);
        onGroundremove = removeContains(State.onGround);
        notOnGroundremove = removeContains(State.notOnGround);

        // Only the first match in this order becomes the main state: with both atStart and onHurt
        // listed, only atStart events apply the effect.
        if (activeContains(State.atStart)) { objectsMainState = State.atStart;  }
        else if (activeContains(State.onGem)) { objectsMainState = State.onGem; }
        else if (activeContains(State.afterAttack)) { objectsMainState = State.afterAttack; }
        else if (activeContains(State.onHurt)) { objectsMainState = State.onHurt;  }
        else if (activeContains(State.afterSuper)) { objectsMainState = State.afterSuper;  }
        else if (activeContains(State.onUpdate)) { objectsMainState = State.onUpdate; }
  

    }

    public virtual void endTests()
    {
        
      
    }

    /// <summary>
    /// Events other than the main state do nothing. It returns true only when an atStart, onGem,
    /// afterAttack, onHurt or afterSuper event applies the effect; onUpdate events can apply or
    /// remove it but still return false.
    /// </summary>
    public bool handleEvent(State s, bool onDoubleJump , bool onJump , bool onFall)
    {
        // The runner counts as off the ground if any of the three jump flags is set, and as on the
        // ground only when all three are false.
        bool isJumping = (onDoubleJump || onJump || onFall);
        bool onGround = !isJumping;

        if (s == State.atStart && s == objectsMainState)
        {
            this.applyEffect(effect);
            return true;
        }
        else if (s == State.onGem && s == objectsMainState)
        {
            // One matching condition is enough: with onJump listed, a gem taken during a jump
            // applies the effect, while with only onGem listed no gem ever does.
            if ((this.onJump && onJump )
            || (this.onDoubleJump && onDoubleJump)
            || (this.onFall && onFall)
            || (notOnGround && isJumping)
            || (this.onGround && onGround)
            )
            {
                this.applyEffect(effect);
                return true;
            }
        }
        else if (s == State.afterAttack && s == objectsMainState)
        {
            // Every afterAttack event applies the effect unless all five conditions are listed and
            // none of them matches.
            if ((this.onJump && this.onDoubleJump && this.onFall && notOnGround && this.onGround)
            && !((this.onJump && onJump)
            || (this.onDoubleJump && onDoubleJump)
            || (this.onFall && onFall)
            || (notOnGround && isJumping)
            || (this.onGround && onGround)
            ))
            { }
            else
            {
                this.applyEffect(effect);
                return true;
            }
        }
        else if (s == State.onHurt && s == objectsMainState)
        {
            this.applyEffect(effect);
            return true;
        }
        else if (s == State.afterSuper && s == objectsMainState)
        {
            this.applyEffect(effect);
            return true;
        }
        else if(s == State.onUpdate && s == objectsMainState)
        {
            Debug.Log(notOnGroundremove + " " + isJumping + " " + this.onGround + " " + onGround);
            // Apply and remove are tested separately, so a single update can apply the effect and
            // then remove it when both lists match.
            if ((this.onJump && onJump ) 
                ||(this.onDoubleJump && onDoubleJump )
                || ( this.onFall && onFall)
                || (notOnGround && isJumping)
                || (this.onGround && onGround)
                )
            {
                this.applyEffect(effect);
            }
            // With onGround in removeStates, the effect is removed on every grounded update.
            if ((this.onJumpremove && onJump)
                || (this.onDoubleJumpremove && onDoubleJump)
                || (this.onFallremove && onFall)
                || (notOnGroundremove && isJumping)
                || (this.onGroundremove && onGround)
                )
            {
                this.removeEffect(effect);
            }

        }


        return false;


    }

    /// <summary>
    /// Default handling for the shared effects. Effects not listed here, such as increasespeed or
    /// points, do nothing unless a subclass handles them; permshield and shield both give a shield.
    /// </summary>
    public virtual void applyEffect(Effect e)
    {
        if (e == Effect.boost)
        {
            player.goFast();
        }
        else if (e == Effect.permshield)
        {
            player.giveShield();
        }
        else if (e == Effect.shield)
        {
            player.giveShield();
        }
        else if (e == Effect.magnet)
        {
            player.startMagnet();
        }
        else if (e == Effect.gem)
        {
            player.AddGem(1);
        }
        else if (e == Effect.doublegem)
        {
            player.AddGem(2);
        }
    }

    /// <summary>
    /// Only shield and magnet are undone here; nothing takes away the shield a permshield gave.
    /// </summary>
    public virtual void removeEffect(Effect e)
    {
        if (e == Effect.shield)
        {
            player.removeShield();
        }
        else if (e == Effect.magnet)
        {
            player.stopMagnet();
        }
    }

    /// <summary>
    /// A linear search of activeStates that uses the x field as its counter, as removeContains also
    /// does.
    /// </summary>
    public  bool activeContains(State s)
    {
        for (x = 0; x < activeStates.Length; x++)
        {
            if (activeStates[x] == s)
            {
                return true;
            }
        }
        return false;
    }

    public  bool removeContains(State s)
    {
        for ( x = 0; x < removeStates.Length; x++)
        {
            if (removeStates[x] == s)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Must run before handleEvent so that player is set and the flags are filled;
    /// TrainerData.initPowers calls it for each power.
    /// </summary>
    public virtual void init(Runner runner)
    {
        this.player = runner;

        this.setUpTests();
        

    }




}
