/*
 * Extension methods on Unity's legacy Animation that position or scrub a named clip by writing its
 * AnimationState.normalizedTime directly. The plain methods set a start or end time and a speed,
 * then call Play. The IEnumerator methods must run through StartCoroutine; they move
 * normalizedTime each frame, wrap or clamp it into 0..1, and call Sample so the pose follows even
 * when the clip speed is 0. Play, PlayP and PlayContinue share static per-player slots 1 to 4
 * (leftFrames, braker, animSpeed). Play and PlayP clear the slot's brake and run; PlayContinue
 * raises that brake so a running Play or PlayP for the same player stops at its next check, runs
 * its own pass, then lowers the brake.
 */
using System;
using UnityEngine;
using System.Collections;

/// <summary>
/// Animation extensions.
/// </summary>
static class AnimationExtensions
{

    /// <summary>
    /// Remaining signed distance for each player slot. Play, PlayP and PlayContinue set it to
    /// numberOfFrames, then subtract animSpeed * step each frame. A negative run therefore counts
    /// up toward zero: numberOfFrames -50 with animSpeed 0.2 gives -50, then -49.8.
    /// </summary>
    public static float leftFrames1 = 0;
    public static float leftFrames2 = 0;
    public static float leftFrames3 = 0;
    public static float leftFrames4 = 0;
    /// <summary>
    /// Stop flags for each player slot. Play and PlayP test them at the top of every loop pass and
    /// break when the flag is set. PlayContinue sets the flag for its player on entry and clears it
    /// after finishing. PlayContinue's own loop never tests it.
    /// </summary>
    public static bool braker1;
    public static bool braker2;
    public static bool braker3;
    public static bool braker4;
    /// <summary>
    /// Divisor for the per-player speed, which is |numberOfFrames| / totalFramesPlay. Play resets
    /// it to 250 on every call. Because counter grows by that speed each frame, a run lasts about
    /// 250 frames whatever its distance. For example, 100 frames gives speed 0.4, which takes 250
    /// frames.
    /// </summary>
    public static float totalFramesPlay = 250;
    /// <summary>
    /// Clip frames moved per rendered frame for each slot, set by Play and PlayP (except for player
    /// 1 in PlayP). PlayContinue reuses whatever value is stored.
    /// </summary>
    public static float animSpeed1 = 1;
    public static float animSpeed2 = 1;
    public static float animSpeed3 = 1;
    public static float animSpeed4 = 1;
    public static int generalSpeed = 1;

    /// <summary>
    /// Plays the animation from the start.
    /// Sets normalized time to zero and after
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    public static IEnumerator PlayFromStartWithWait (this Animation animation, string clipName, float wait)
    {
        // WaitForSeconds counts scaled time, so the delay stretches or stalls with Time.timeScale.
        // After it, the clip is rewound and played forward at normal rate.
        yield return new WaitForSeconds(wait);

        animation[clipName].normalizedTime = 0;
        animation[clipName].speed = 1;
        animation.Play(clipName);
    }

    /// <summary>
    /// Plays the animation from the end.
    /// Sets normalized time to maximum and speed to negative values. Animation playing is reversed.
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    public static IEnumerator PlayFromEndWithWait(this Animation animation, string clipName, float wait)
    {
        yield return new WaitForSeconds(wait);

        // Starts just short of the clip end so that a speed of -1 plays it backward from its last
        // pose.
        animation[clipName].normalizedTime = 0.99999f;
        animation[clipName].speed = -1;
        animation.Play(clipName);
    }

    /// <summary>
    /// Plays the animation from the start.
    /// Sets normalized time to zero and after
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
	public static void PlayFromStart(this Animation animation, string clipName)
    {
        animation[clipName].normalizedTime = 0;
        animation[clipName].speed = 1;
        animation.Play(clipName);
    }

    /// <summary>
    /// A speed of 0 freezes the clip at its first pose. Play makes the state active so that pose is
    /// applied.
    /// </summary>
    public static void SetOnStart(this Animation animation, string clipName)
    {
        animation[clipName].normalizedTime = 0;
        animation[clipName].speed = 0;
        animation.Play(clipName);
    }

    /// <summary>
    /// Freezes the clip at 0.999 of its length, which is effectively its last pose, with speed 0.
    /// </summary>
    public static void SetOnEnd(this Animation animation, string clipName)
    {
        animation[clipName].normalizedTime = 0.999f;
        animation[clipName].speed = 0;
        animation.Play(clipName);
    }    

    /// <summary>
    /// Plays the animation from the end.
    /// Sets normalized time to maximum and speed to negative values. Animation playing is reversed.
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    public static void PlayFromEnd(this Animation animation, string clipName)
    {
        animation[clipName].normalizedTime = 0.99999f;
        animation[clipName].speed = -1f;
        animation.Play(clipName);
    }

    /// <summary>
    /// Plays the animation from the end with speed.
    /// Sets normalized time to maximum and speed to negative values. Animation playing is reversed.
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    public static void PlayFromEndWithSpeed(this Animation animation, string clipName)
    {
        animation[clipName].normalizedTime = 0.99999f;
        // Plays backward from the end at five times the normal rate.
        animation[clipName].speed = -5;
        animation.Play(clipName);
    }



    /// <summary>
    /// Plays the animation with normalized time change. 
    /// !!! THIS METHOD NEED TO BE CALLED INFINITELY WHILE PLAYING.
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    /// <param name="numberOfFrames">Number of frames.</param>
    /// <param name="frameCount">Frame count.</param>
    public static IEnumerator PlayFrame(this Animation animation, string clipName, float numberOfFrames, float frameCount)
    {
        // Moves the clip once by numberOfFrames / frameCount of its length, wraps the result, then
        // yields one frame. It does not call Sample. For example, -30 frames of 240 gives step -1
        // and a delta of -0.125, so from 0.05 the time goes to -0.075 and wraps to 0.925.
        AnimationState _currState = animation[clipName];

        int step = 1;
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }

        // A frameCount of 0 ends the coroutine without touching the clip, which avoids dividing by
        // zero.
        if (frameCount == 0 || step == 0)
        {
            yield break;
        }

        _currState.normalizedTime += (numberOfFrames / frameCount) * step;

        if (_currState.normalizedTime > 1)
        {

            // Wraps by one cycle only. A single jump larger than the whole clip stays outside
            // 0..1.
            _currState.normalizedTime = _currState.normalizedTime - 1;
        }
        else if (_currState.normalizedTime < 0)
        {
            _currState.normalizedTime = 1 + _currState.normalizedTime;
        }

        var currFrame = _currState.normalizedTime * frameCount;

        yield return null;
    }

    /// <summary>
    /// Same single-step move as the overload above. It also changes obj.MyCurrentCardNum by 6 each
    /// time the time wraps: -6 when passing the end going forward, +6 when passing the start going
    /// backward.
    /// </summary>
    public static IEnumerator PlayFrame(this Animation animation, string clipName, float numberOfFrames, float frameCount, SubstanceCard obj)
    {
        AnimationState _currState = animation[clipName];

        int step = 1;
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }

        if (frameCount == 0 || step == 0)
        {
            yield break;
        }

        _currState.normalizedTime += (numberOfFrames / frameCount) * step;

        if (_currState.normalizedTime > 1)
        {

            _currState.normalizedTime = _currState.normalizedTime - 1;
            obj.MyCurrentCardNum -= 6;
        }
        else if (_currState.normalizedTime < 0)
        {
            _currState.normalizedTime = 1 + _currState.normalizedTime;
            obj.MyCurrentCardNum += 6;
        }

        var currFrame = _currState.normalizedTime * frameCount;

        yield return null;
    }



    /// <summary>
    /// Eased scrub over numberOfFrames clip frames. funCounter starts at 0.03 and grows by 0.03 per
    /// frame until counter passes half the distance, then shrinks by 0.03 per frame. counter adds
    /// |funCounter| after each frame. The first frame moves 0.06 frames, the next 0.09, and so on.
    /// The player argument is not read here.
    /// </summary>
    public static IEnumerator Play(this Animation animation, string clipName, float numberOfFrames, float frameCount, bool player)
    {
        AnimationState _currState = animation[clipName];
        float counter = 0;

        int step = 1;
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }
        
        float funCounter = 0.03f;

        while (counter < numberOfFrames)
        {

            if (counter <= numberOfFrames / 2)
            {
                funCounter = funCounter + 0.03f;
            }
            else
            {
                funCounter = funCounter - 0.03f;
            }

            // Converts the eased frame amount into clip-normalized time. The sign of step picks
            // the direction.
            _currState.normalizedTime += (funCounter / frameCount) * step;

            if (_currState.normalizedTime > 1)
            {

                _currState.normalizedTime = _currState.normalizedTime - 1;
            }
            else if (_currState.normalizedTime < 0)
            {
                _currState.normalizedTime = 1 + _currState.normalizedTime;
            }

            animation.Sample();
            
            yield return new WaitForEndOfFrame();

            counter = counter + Mathf.Abs(funCounter);
        }

        yield return null; 
    }
    
    /// <summary>
    /// Main per-player scrub. It sets the slot speed so the whole run takes about 250 frames, then
    /// moves the clip by frames * animSpeed / frameCount each frame and samples it. The run stops
    /// early on the slot's brake or, for a non-looping clip, at either end. onComplete(true) fires
    /// in every one of these cases. Only player values 1 to 4 have a slot.
    /// </summary>
    public static IEnumerator Play(this Animation animation, string clipName,
         float numberOfFrames, float frameCount, bool speedUp, bool doubleSpeed, Action<bool> onComplete, int player)
    {
        totalFramesPlay = 250;
        AnimationState _currState = animation[clipName];
        float numFram = Mathf.Abs(numberOfFrames); 
        if(player == 1)
        {
            animSpeed1 = numFram / totalFramesPlay;
            braker1 = false;
        }
        if (player == 2)
        {
            animSpeed2 = numFram / totalFramesPlay;
            braker2 = false;
        }
        if (player == 3)
        {
            animSpeed3 = numFram / totalFramesPlay;
            braker3 = false;
        }
        if (player == 4)
        {
            animSpeed4 = numFram / totalFramesPlay;
            braker4 = false;
        }
        float counter = 0;
        float frames = 1;

        int step = 1;
        // Decides what happens at the ends of the clip: a looping clip wraps around, and any other
        // wrap mode clamps the time and ends the run.
        bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;
        if (player == 1)
        {
            leftFrames1 = numberOfFrames;
        }
        if (player == 2)
        {
            leftFrames2 = numberOfFrames;
        }
        if (player == 3)
        {
            leftFrames3 = numberOfFrames;
        }
        if (player == 4)
        {
            leftFrames4 = numberOfFrames;
        }
        // If nothing is playing, the clip starts at speed 0, so it becomes active without
        // advancing on its own. Only the normalizedTime writes and Sample below move it.
        if (!animation.isPlaying)
        {
            animation[clipName].speed = 0;
            animation.Play(clipName);
        }
        // The sign of numberOfFrames gives the direction. The loop compares counter against the
        // magnitude.
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }

        while (counter < numberOfFrames)
        {
            // Brake check at the top of each pass. PlayContinue raises the flag to take over the
            // slot mid-run.
            if(braker1 && player == 1)
            {
                break;
            }
            if (braker2 && player == 2)
            {
                break;
            }
            if (braker3 && player == 3)
            {
                break;
            }
            if (braker4 && player == 4)
            {
                break;
            }
            frames = 1;
            // Easing for speedUp, measured in counter units. counter grows by animSpeed per frame,
            // so these units are clip frames moved.
            if (speedUp)
            {
                if (counter < 5)
                {
                    frames = 0.5f;
                }
                else if (counter < 10)
                {
                    frames = 0.75f;
                }
                else if (counter < 20)
                {
                    frames = 0.9f;
                }
                else
                {
                    frames = 1;
                }

                // This chain sets frames on every branch, so its value is what the step uses. With
                // numberOfFrames 100: counter 95 gives 0.3, 85 gives 0.6, 70 gives 0.8, and 50
                // gives 1.
                if (counter > numberOfFrames - 8)
                {
                    frames = 0.3f;
                }
                else if (counter > numberOfFrames - 18)
                {
                    frames = 0.6f;
                }
                else if (counter > numberOfFrames - 34)
                {
                    frames = 0.8f;
                }
                else
                {
                    frames = 1;
                }
            }
           

            // Scales the eased amount by the slot speed. With 100 frames and a frameCount of 240,
            // animSpeed is 0.4. Each frame then adds 0.4/240 ≈ 0.00167 to normalizedTime, and over
            // 250 frames the total is about 100/240 of the clip.
            if (player == 1)
            {
                frames = frames * animSpeed1;

            }
            if (player == 2)
            {
                frames = frames * animSpeed2;
            }
            if (player == 3)
            {
                frames = frames * animSpeed3;
            }
            if (player == 4)
            {
                frames = frames * animSpeed4;
            }
            _currState.normalizedTime += (frames / frameCount) * step;

            // At either end of a non-looping clip, the time is clamped to exactly 1 or 0 and the
            // loop breaks. leftFrames then keeps whatever distance was still left.
            if (_currState.normalizedTime > 1)
            {
                if (loop)
                {
                    _currState.normalizedTime = _currState.normalizedTime - 1;
                }
                else
                {
                    _currState.normalizedTime = 1;
                    break;
                }
            }
            if (_currState.normalizedTime < 0)
            {
                if (loop)
                {
                    _currState.normalizedTime = 1 + _currState.normalizedTime;
                }
                else
                {
                    _currState.normalizedTime = 0;
                    break;
                }
            }

            // The clip speed is 0, so Sample is what applies the newly written time to the pose
            // this frame.
            animation.Sample();

            // Waits for the end of the frame, so each pass runs once per rendered frame.
            yield return new WaitForEndOfFrame();
            // counter advances by animSpeed and not by the eased amount. The number of passes
            // therefore stays near 250, and easing only shortens the distance covered.
            if (player == 1)
            {
                counter = counter + animSpeed1;
            }
            if (player == 2)
            {
                counter = counter + animSpeed2;
            } 
            if (player == 3)
            {
                counter = counter + animSpeed3;
            }
            if (player == 4)
            {
                counter = counter + animSpeed4;
            }
            if (player == 1)
            {
                leftFrames1 -= animSpeed1 * step;
            }
            if (player == 2)
            {
                leftFrames2 -= animSpeed2 * step;
            }
            if (player == 3)
            {
                leftFrames3 -= animSpeed3 * step;
            }
            if (player == 4)
            {
                leftFrames4 -= animSpeed4 * step;
            }

        }


        if (_currState.normalizedTime > 1)
        {
            _currState.normalizedTime = _currState.normalizedTime - 1;
        }
        if (_currState.normalizedTime < 0)
        {
            _currState.normalizedTime = 1 + _currState.normalizedTime;
        }

        // One more frame passes before onComplete(true). The callback fires whether the run
        // finished, was braked or was clamped.
        yield return null;

        if (onComplete != null)
            onComplete(true);
    }

    /// <summary>
    /// Same stepping as Play, with these differences: it does not reset totalFramesPlay, and it
    /// clears braker1 whatever the player is. For player 1 it keeps the animSpeed1 stored by an
    /// earlier call instead of recomputing it. For players 2 to 4 it recomputes the speed and
    /// clears that slot's brake.
    /// </summary>
    public static IEnumerator PlayP(this Animation animation, string clipName,
        float numberOfFrames, float frameCount, bool speedUp, bool doubleSpeed, Action<bool> onComplete, int player)
    {
        AnimationState _currState = animation[clipName];
        float numFram = Mathf.Abs(numberOfFrames);
        braker1 = false;

        if (player == 2)
        {
            animSpeed2 = numFram / totalFramesPlay;
            braker2 = false;
        }
        if (player == 3)
        {
            animSpeed3 = numFram / totalFramesPlay;
            braker3 = false;
        }
        if (player == 4)
        {
            animSpeed4 = numFram / totalFramesPlay;
            braker4 = false;
        }
        float counter = 0;
        float frames = 1;

        int step = 1;
        bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;
        if (player == 1)
        {
            leftFrames1 = numberOfFrames;
        }
        if (player == 2)
        {
            leftFrames2 = numberOfFrames;
        }
        if (player == 3)
        {
            leftFrames3 = numberOfFrames;
        }
        if (player == 4)
        {
            leftFrames4 = numberOfFrames;
        }
        if (!animation.isPlaying)
        {
            animation[clipName].speed = 0;
            animation.Play(clipName);
        }
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }

        while (counter < numberOfFrames)
        {
            if (braker1 && player == 1)
            {
                break;
            }
            if (braker2 && player == 2)
            {
                break;
            }
            if (braker3 && player == 3)
            {
                break;
            }
            if (braker4 && player == 4)
            {
                break;
            }
            frames = 1;
            // Same easing as Play. The end-ramp chain below assigns frames on every branch.
            if (speedUp)
            {
                if (counter < 5)
                {
                    frames = 0.5f;
                }
                else if (counter < 10)
                {
                    frames = 0.75f;
                }
                else if (counter < 20)
                {
                    frames = 0.9f;
                }
                else
                {
                    frames = 1;
                }

                if (counter > numberOfFrames - 8)
                {
                    frames = 0.3f;
                }
                else if (counter > numberOfFrames - 18)
                {
                    frames = 0.6f;
                }
                else if (counter > numberOfFrames - 34)
                {
                    frames = 0.8f;
                }
                else
                {
                    frames = 1;
                }
            }

            if (player == 1)
            {
                frames = frames * animSpeed1;
            }
            if (player == 2)
            {
                frames = frames * animSpeed2;
            }
            if (player == 3)
            {
                frames = frames * animSpeed3;
            }
            if (player == 4)
            {
                frames = frames * animSpeed4;
            }
            _currState.normalizedTime += (frames / frameCount) * step;

            if (_currState.normalizedTime > 1)
            {
                if (loop)
                {
                    _currState.normalizedTime = _currState.normalizedTime - 1;
                }
                else
                {
                    _currState.normalizedTime = 1;
                    break;
                }
            }
            if (_currState.normalizedTime < 0)
            {
                if (loop)
                {
                    _currState.normalizedTime = 1 + _currState.normalizedTime;
                }
                else
                {
                    _currState.normalizedTime = 0;
                    break;
                }
            }

            animation.Sample();

            // Each pass waits for the end of the frame. After it, counter and leftFrames advance
            // by the slot speed.
            yield return new WaitForEndOfFrame();
            if (player == 1)
            {
                counter = counter + animSpeed1;
            }
            if (player == 2)
            {
                counter = counter + animSpeed2;
            }
            if (player == 3)
            {
                counter = counter + animSpeed3;
            }
            if (player == 4)
            {
                counter = counter + animSpeed4;
            }
            if (player == 1)
            {
                leftFrames1 -= animSpeed1 * step;
            }
            if (player == 2)
            {
                leftFrames2 -= animSpeed2 * step;
            }
            if (player == 3)
            {
                leftFrames3 -= animSpeed3 * step;
            }
            if (player == 4)
            {
                leftFrames4 -= animSpeed4 * step;
            }
        }


        if (_currState.normalizedTime > 1)
        {
            _currState.normalizedTime = _currState.normalizedTime - 1;
        }
        if (_currState.normalizedTime < 0)
        {
            _currState.normalizedTime = 1 + _currState.normalizedTime;
        }

        // A frame passes before onComplete(true), which also fires after a brake or clamp.
        yield return null;

        if (onComplete != null)
            onComplete(true);
    }


    /// <summary>
    /// Takes over a player slot. It raises the brake so any Play or PlayP running for that player
    /// stops at its next check. It then places the clip at frame somTime of frameCount and runs the
    /// same eased stepping loop, using the slot speed already stored. Finally it calls onComplete
    /// and lowers the brake.
    /// </summary>
    public static IEnumerator PlayContinue(this Animation animation, string clipName, float somTime,
         float numberOfFrames, float frameCount, bool speedUp, bool doubleSpeed, Action<bool> onComplete, int player)
    {
        if(player == 1)
        {
            braker1 = true;
        }

        if (player == 2)
        {
            braker2 = true;
        }
        if (player == 3)
        {
            braker3 = true;
        }
        if (player == 4)
        {
            braker4 = true;
        }
        AnimationState _currState = animation[clipName];
        float numFram = numberOfFrames;
        
        if (animation.IsPlaying(clipName))
        {
            animation.Play(clipName);
        }
        float counter = 0;
        float frames = 1;

        int step = 1;
        bool loop = _currState.wrapMode == WrapMode.Loop ? true : false;
        if (player == 1)
        {
            leftFrames1 = numberOfFrames;
        }
        if (player == 2)
        {
            leftFrames2 = numberOfFrames;
        }
        if (player == 3)
        {
            leftFrames3 = numberOfFrames;
        }
        if (player == 4)
        {
            leftFrames4 = numberOfFrames;
        }

        // Converts a frame index into normalized time: somTime 60 with a frameCount of 240 gives
        // 0.25.
        _currState.normalizedTime = somTime / frameCount;

        animation[clipName].speed = 0;
        animation.Play(clipName);
        // The time is written again after Play so the clip is still at somTime when stepping
        // starts.
        _currState.normalizedTime = somTime / frameCount;
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }

        // This loop has no brake check, so a PlayContinue pass always runs until its distance is
        // covered or a non-looping clip hits an end.
        while (counter < numberOfFrames)
        {
            frames = 1;
            if (speedUp)
            {
                if (counter < 5)
                {
                    frames = 0.5f;
                }
                else if (counter < 10)
                {
                    frames = 0.75f;
                }
                else if (counter < 20)
                {
                    frames = 0.9f;
                }
                else
                {
                    frames = 1;
                }

                if (counter > numberOfFrames - 8)
                {

                    frames = 0.3f;
                }
                else if (counter > numberOfFrames - 18)
                {

                    frames = 0.6f;
                }
                else if (counter > numberOfFrames - 34)
                {

                    frames = 0.8f;
                }
                else
                {
                    frames = 1;
                }
            }

            if (player == 1)
            {
                frames = frames * animSpeed1;
            }
            if (player == 2)
            {
                frames = frames * animSpeed2;
            }
            if (player == 3)
            {
                frames = frames * animSpeed3;
            }
            if (player == 4)
            {
                frames = frames * animSpeed4;
            }
            _currState.normalizedTime += (frames / frameCount) * step;

            if (_currState.normalizedTime > 1)
            {
                if (loop)
                {
                    _currState.normalizedTime = _currState.normalizedTime - 1;
                }
                else
                {
                    _currState.normalizedTime = 1;
                    break;
                }
            }
            if (_currState.normalizedTime < 0)
            {
                if (loop)
                {
                    _currState.normalizedTime = 1 + _currState.normalizedTime;
                }
                else
                {
                    _currState.normalizedTime = 0;
                    break;
                }
            }

            animation.Sample();

            // Each pass waits for the end of the frame. After it, counter and leftFrames advance
            // by the stored slot speed.
            yield return new WaitForEndOfFrame();

            if (player == 1)
            {
                counter = counter + animSpeed1;
            }
            if (player == 2)
            {
                counter = counter + animSpeed2;
            }
            if (player == 3)
            {
                counter = counter + animSpeed3;
            }
            if (player == 4)
            {
                counter = counter + animSpeed4;
            }
            if (player == 1)
            {
                leftFrames1 -= animSpeed1 * step;
            }
            if (player == 2)
            {
                leftFrames2 -= animSpeed2 * step;
            }
            if (player == 3)
            {
                leftFrames3 -= animSpeed3 * step;
            }
            if (player == 4)
            {
                leftFrames4 -= animSpeed4 * step;
            }
        }


        if (_currState.normalizedTime > 1)
        {
            _currState.normalizedTime = _currState.normalizedTime - 1;
        }
        if (_currState.normalizedTime < 0)
        {
            _currState.normalizedTime = 1 + _currState.normalizedTime;
        }
        yield return null;
        if (onComplete != null)
            onComplete(true);
        
        // The brake stays raised until after onComplete has run. Only then is the slot freed for
        // Play and PlayP again.
        if (player == 1)
        {
            braker1 = false;
        }
        if (player == 2)
        {
            braker2 = false;
        }
        if (player == 3)
        {
            braker3 = false;
        }
        if (player == 4)
        {
            braker4 = false;
        }


    }


    /// <summary>
    /// Plays the animation by the given number of frames, skipping frames at each step.
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    /// <param name="numberOfFrames">Number of frames.</param>
    /// <param name="skipFrames">Frames advanced per step.</param>
    public static IEnumerator Play2(this Animation animation, string clipName, int numberOfFrames, int skipFrames)
    {
        // Moves skipFrames of a 240-frame clip each frame while another full step fits, samples
        // each step, then adds the remainder without sampling. For example, numberOfFrames 10 with
        // skipFrames 3 samples at 3, 6 and 9 frames, then adds the last 1/240. counter only grows
        // by skipFrames, so the loop ends only when skipFrames is positive.
        AnimationState _currState = animation[clipName];
        float counter = 0;

        int step = 1;
        if (numberOfFrames < 0)
        {
            step = -1;
            numberOfFrames = -numberOfFrames;
        }

        while (counter+skipFrames < numberOfFrames)
        {                        
                                   
              
                _currState.normalizedTime += (skipFrames / 240f) * step;
              
                if (_currState.normalizedTime > 1)
                {
                  
                    _currState.normalizedTime = _currState.normalizedTime - 1;
                }
                if (_currState.normalizedTime < 0)
                {                   
                    _currState.normalizedTime = 1 + _currState.normalizedTime;
                }

                animation.Sample();               
            yield return new WaitForEndOfFrame();

                counter = counter + skipFrames;

        }
        // Adds the frames left over after the last whole step, so the total move is exactly
        // numberOfFrames / 240 of the clip.
        _currState.normalizedTime += ((numberOfFrames - counter) / 240f) * step;
        if (_currState.normalizedTime > 1)
        {

            _currState.normalizedTime = _currState.normalizedTime - 1;
        }
        if (_currState.normalizedTime < 0)
        {
            _currState.normalizedTime = 1 + _currState.normalizedTime;
        }
        yield return null;
    }



    /// <summary>
    /// Plays the animation with the specified onComplete delegate with defined exact time
    /// keeping the same length.
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    /// <param name="useTimeScale">If set to <c>true</c> use time scale.</param>
    /// <param name="onComplete">On complete.</param>
    public static IEnumerator PlayTimescale(this Animation animation, string clipName, bool useTimeScale, Action<bool> onComplete)
    {
        // With useTimeScale false, the clip is driven from Time.realtimeSinceStartup, which
        // ignores Time.timeScale, so it still plays while the game is paused. normalizedTime is
        // set to elapsed real time divided by clip length and sampled every frame. With
        // useTimeScale true, the clip plays normally and IsPlaying is polled each frame. For a
        // looping clip that wait does not end.
        if (!useTimeScale)
        {

            AnimationState _currState = animation[clipName];

            bool isPlaying = true;
            float _progressTime = 0F;
            float _timeAtLastFrame = 0F;
            float _timeAtCurrentFrame = 0F;
            float deltaTime = 0F;

            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;

                _progressTime += deltaTime;
                // For example, with a 2-second clip, 0.5 s of real time gives a normalizedTime of
                // 0.25.
                _currState.normalizedTime = _progressTime / _currState.length;

                animation.Sample ();

                // Once the elapsed time reaches the length, a non-looping clip ends the loop. A
                // looping clip restarts from 0, and any overshoot from that frame is dropped.
                if (_progressTime >= _currState.length)
                {
                    if(_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;
                        
                    }
                    else
                    {
                        _progressTime = 0.0f;
                    }  
                }

                yield return new WaitForEndOfFrame();
            }
            yield return null; 
            if (onComplete != null)
                onComplete(true);
        }
        else
        {
            animation.Play(clipName);
            while (animation.IsPlaying(clipName))
                yield return null;
            if (onComplete != null)
                onComplete(true);
        }
    }


    /// <summary>
    /// Reverse Animation 
    /// </summary>
    /// <param name="animation">Animation.</param>
    /// <param name="clipName">Clip name.</param>
    /// <param name="useTimeScale">If set to <c>true</c> use time scale.</param>
    /// <param name="onComplete">On complete.</param>
    public static IEnumerator Reverse(this Animation animation, string clipName, bool useTimeScale, Action<bool> onComplete)
    {
        // Reversed counterpart of PlayTimescale. On the real-time path, normalizedTime is 1 minus
        // elapsed over length. On the scaled path, the state is set to speed -1 from time 1 and
        // IsPlaying is polled until it finishes.
        if (!useTimeScale)
        {

            AnimationState _currState = animation[clipName];

            bool isPlaying = true;
            float _progressTime = 0F;
            float _timeAtLastFrame = 0F;
            float _timeAtCurrentFrame = 0F;
            float deltaTime = 0F;

            animation.Play(clipName);
            _timeAtLastFrame = Time.realtimeSinceStartup;

            while (isPlaying)
            {
                _timeAtCurrentFrame = Time.realtimeSinceStartup;
                deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
                _timeAtLastFrame = _timeAtCurrentFrame;
                _progressTime += deltaTime;

                // Play, write the time, Sample, then Stop. The sampled pose is applied, and the
                // clip is not left running on its own clock between frames.
                animation.Play(clipName);
                _currState.normalizedTime = 1 - _progressTime / _currState.length;
                animation.Sample();
                animation.Stop();

                if (_progressTime >= _currState.length)
                {
                    if (_currState.wrapMode != WrapMode.Loop)
                    {
                        isPlaying = false;

                    }
                    else
                    {
                        _progressTime = 0.0f;
                    }
                }

                yield return new WaitForEndOfFrame();
            }
            yield return null;
            if (onComplete != null)
                onComplete(true);
        }
        else
        {
            // The speed stays -1 on this state afterward, so a later Play that does not set the
            // speed also runs backward.
            animation[clipName].speed = -1;
            animation[clipName].normalizedTime = 1;
            animation.Play(clipName);
            while (animation.IsPlaying(clipName))
                yield return null;
            if (onComplete != null)
                onComplete(true);
        }
    }

}
