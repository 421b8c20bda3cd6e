using System;
using UnityEngine;

namespace VRStandardAssets.Utils
{
    // This class is used for VR compatible input, including VR head tracking
    // and gaze based input, as well as desktop computer mouse and keyboard input.
    public class VRInput : MonoBehaviour
    {
        #region 论坛滑屏超时时间控制
        /// <summary>
        /// Seconds between repeated long-swipe events for each speed state. FAST_SLID_TIME is also
        /// the short delay after a speed change.
        /// </summary>
        private const float FAST_SLID_TIME = 0.3f;
        private const float GENERAL_SLID_TIME = 0.4f;
        private const float SLOW_SLID_TIME = 1.8f;
        public enum LongSwipeAction
        {
            NO_SWIPE = 0,
            CHECK_READY,    //继续等待
            LONG_SWIPE_UP,
            LONG_SWIPE_DOWN,
            LONG_SWIPE_LEFT,
            LONG_SWIPE_RIGHT,
            LONG_CLICK,
            LONG_LF_CANCEL,
            LONG_UD_CANCEL,
        }

        public enum SLIDESTATE
        {
            NO_SLID,        //<45
            FAST_SLID,    //>150 发送时间间隔0.3秒
            GENERAL_SLID, //>105 发送时间间隔0.4秒
            LOW_SLID,      //45-105 发送时间间隔1.8秒
        }
        #endregion
        public enum SwipeDirection
        {
            NONE,
            UP,
            DOWN,
            LEFT,
            RIGHT,
        }

        /// <summary>
        /// Also moved during a long swipe by GetCurrentSLidState, so it is not always the true
        /// press point.
        /// </summary>
        private Vector2 m_MouseDownPosition;        // Position of the mouse
        private Vector2 m_MouseUpPosition;          // Position of the mouse
        private float m_LastMouseUpTime;            // The last time the mouse button was released
        private float m_DoubleClickTime = 0.3f;     // The threshhold time to verify a double click
        private float m_SwipeWidth = 0.71f;        // The width of the swips area - 45 degree diagonal
        private float m_LastHorizontalValue;        // Last frame value of the horizontal input
        private float m_LastVerticalValue;          // Last frame value of the vertical input
        private float m_MouseDownTime;//按下的时间
        private bool m_MouseIsPress;
        /// <summary>
        /// The last value returned by getLongSwipeAction. It is compared with the next direction to
        /// decide between sending at once and waiting for m_TargetSendTime.
        /// </summary>
        private LongSwipeAction lastAction;
        private float m_TargetSendTime;//当前action的发送时间 即按下的时间加上对应的action的时间间隔
        /// <summary>
        /// Axis lock for the current press. It is set by GetCurrentDirection, cleared only on
        /// release, and checked on release to choose a cancel over a click.
        /// </summary>
        private LongSwipeAction LongSlidAction;//正在选择的方向
        private SLIDESTATE LastSlidState = SLIDESTATE.NO_SLID;//记录上一次的滑动状态
        float TimeInterval = 0f;//根据滑动状态所对应的触发时间
        public event System.Action<SwipeDirection> OnSwipe;         // This event is triggered when the user makes a swipe action
        public event System.Action OnClick;                         // This event is triggered when the user taps the screen or left clicks the mouse
        public event System.Action OnDown;                          // This event is triggered when the user presses down on the screen or left clicks the mouse
        public event System.Action OnUp;                            // This event is triggered when the user releases the screen or lem clicks the mouse
        public event System.Action OnDoubleClick;                   // This event is triggered if the user makes two clicks / taps in quick succession
        public event System.Action OnCancel;                        // This event is triggered if the user presses the cancel button (shortcut is Esc)
        public event System.Action OnNothingClick;                  //无挡
        public event System.Action OnNothingDoubleClick;
        public event System.Action<LongSwipeAction, SLIDESTATE> OnLongSwipe; // This event is triggered if the user swipe down over max time to the down action

        public float DoubleClickTime
        {
            get { return m_DoubleClickTime; }
        }

        public void Start()
        {
            if (GlobalConfig.VRPlatform_IDEALENS)
            {
            }
        }

        private void Update()
        {
            CheckInput();
        }

        // Checks if the user has performed any actions and dispatches events based on the type of input
        private void CheckInput()
        {
            // Return the direction of the swipe if one occurred
            SwipeDirection dir = SwipeDirection.NONE;
            // This runs before the release handling, so on the frame Fire1 is released one last
            // repeat can still fire just before the cancel below.
            if (m_MouseIsPress)
            {
                LongSwipeAction action = LongSwipeAction.NO_SWIPE;
                action = getLongSwipeAction();
                if (OnLongSwipe != null && action != LongSwipeAction.NO_SWIPE)
                {
                    // Passes LastSlidState, which getLongSwipeAction has just brought up to the
                    // state of the returned action.
                    OnLongSwipe(action, LastSlidState);
                }
            }

            if (Input.GetButtonDown("Fire1"))
            {
                SingletonMono<DebugPanel>.Instance.log("down===" + Input.mousePosition.x + "||" + Input.mousePosition.y);
                m_MouseDownTime = Time.time;
                m_MouseIsPress = true;
                // Reset the down position of the mouse
                m_MouseDownPosition = (Vector2)Input.mousePosition;

                // Tell all of the objects listening to the input that the button has been pressed
                if (OnDown != null)
                {
                    OnDown();
                }
            }

            // Return true if the fire / select button has been released or the space key has been released
            // or the screen had been touched
            if (Input.GetButtonUp("Fire1") || Input.GetKeyUp(KeyCode.Space))
            {
                SingletonMono<DebugPanel>.Instance.log("up===" + Input.mousePosition.x + "||" + Input.mousePosition.y);
                // A press that has locked a long-swipe axis ends with LONG_LF_CANCEL or
                // LONG_UD_CANCEL only, with no click, double click or swipe. The m_MouseIsPress
                // check keeps a Space release with no preceding press off this path.
                if (isLongSwipe() && m_MouseIsPress)
                {
                    if (OnLongSwipe != null)
                    {
                        if (IsLongSwipeLR())
                        {
                            OnLongSwipe(LongSwipeAction.LONG_LF_CANCEL, SLIDESTATE.NO_SLID);
                        }
                        else
                        {
                            OnLongSwipe(LongSwipeAction.LONG_UD_CANCEL, SLIDESTATE.NO_SLID);
                        }
                    }
                }
                else
                {
                    // Set up the new Vector to be the position that the finger has lifted off
                    m_MouseUpPosition = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

                    // Detect the direction from the first touchdown to the last touchup
                    dir = DetectSwipe();

                    // Double clicking will happen if the length of time between two clicks is less than the "DoubleClickTime"
                    if ((Time.time - m_LastMouseUpTime) < m_DoubleClickTime)
                    {
                        // Tell all of the objects listening to the input that the double click has occurred
                        if (OnDoubleClick != null && dir == SwipeDirection.NONE) // make sure this isn't a swipe
                        {
                            // The gap is measured between consecutive releases. The first tap of a
                            // pair still raises OnClick, and a third quick tap raises a second
                            // OnDoubleClick.
                            OnDoubleClick();
                        }
                    }
                    else
                    {
                        // Tell all of the objects listening to the input that the single click has occurred
                        if (OnClick != null && dir == SwipeDirection.NONE) // make sure this isn't a swipe
                        {
                            OnClick();
                        }
                    }
                }
                // These resets run after either branch. The release time is recorded even after a
                // long swipe, so a tap within 0.3 s of ending one counts as a double click.
                m_LastMouseUpTime = Time.time;
                m_MouseIsPress = false;
                lastAction = LongSwipeAction.NO_SWIPE;
                LongSlidAction = LongSwipeAction.NO_SWIPE;
            }

            // If no gesture has been detected the last frame then detect the keyboard emulated swipe gesture
            if (dir == SwipeDirection.NONE)
            {
                // The keyboard check runs only when no pointer swipe was detected this frame. On a
                // frame with a pointer swipe, the stored axis values keep last frame's input.
                dir = DetectKeyboardEmulatedSwipe();
            }
            // Tell all of the objects listening to the input that the swipe gesture has occurred
            if (OnSwipe != null)
            {
                // Raised every frame, with NONE when nothing happened, so listeners have to ignore
                // NONE.
                OnSwipe(dir);
            }

            // Tell all of the objects listening to the input that the fire button has been released
            if (OnUp != null && Input.GetButtonUp("Fire1"))
            {
                OnUp();
            }
            // Tell all of the objects listening to the input that the keyboard cancel key has been hit
            if (OnCancel != null && Input.GetButtonDown("Cancel"))
            {
                OnCancel();
            }
        }

        // With the current set up this function will return the swipe direction
        private SwipeDirection DetectSwipe()
        {
            // Set up Vector between the down position of the mouse and the up position of the mouse
            Vector2 swipeData = m_MouseUpPosition - m_MouseDownPosition;
            int minSwipeDistance = 25;
            // Releases less than 25 px from the down position count as taps and return NONE, which
            // lets the click handlers fire.
            if (swipeData.magnitude < minSwipeDistance)
            {
                return SwipeDirection.NONE;
            }

            // Normalise the swipe data to work out what direction the swipe was
            Vector2 swipeDataNorm = swipeData.normalized;
            return JudgeDirection(swipeDataNorm);
        }

        /// <summary>
        /// Expects a normalised vector. 0.71 is just above 1/√2 (about 0.7071), so an exact
        /// diagonal passes both checks, and up or down wins because they are tested first. Example:
        /// (0.6, 0.8) gives UP and (0.8, -0.6) gives RIGHT. Unity screen y grows upward, so
        /// positive y is UP.
        /// </summary>
        private SwipeDirection JudgeDirection(Vector2 swipeData)
        {
            // If the mouse up is not in the swipe width then it is not in that direction
            bool xCheck = Mathf.Abs(swipeData.x) < m_SwipeWidth;

            // If the mouse up is not in the swipe width then it is not in that direction
            bool yCheck = Mathf.Abs(swipeData.y) < m_SwipeWidth;

            // If the y is one then it is the up swipe
            if (swipeData.y > 0f && xCheck)
            {
                return SwipeDirection.UP;
            }

            // If the y is minus one then it is the down swipe
            if (swipeData.y < 0f && xCheck)
            {
                return SwipeDirection.DOWN;
            }

            // If the x is one then it is the right swipe
            if (swipeData.x > 0f && yCheck)
            {
                return SwipeDirection.RIGHT;
            }

            // If the x is minus one then it is the left swipe
            if (swipeData.x < 0f && yCheck)
            {
                return SwipeDirection.LEFT;
            }

            return SwipeDirection.NONE;
        }

        /// <summary>
        /// 酷开swipeData在的是相对VR原点的相对方向，y==0.2210768 & x==0.9752354右
        /// 上==x0.9752352 y-0.221075
        /// 右==x==-0.2210766 y==-0.9752354
        /// 下==x-0.9752369 y0.2210701
        /// </summary>
        private SwipeDirection JudgeDirectionCoocaa(Vector2 swipeData)
        {
            // If the mouse up is not in the swipe width then it is not in that direction
            bool xCheck = Mathf.Abs(swipeData.x) < m_SwipeWidth;

            // If the mouse up is not in the swipe width then it is not in that direction
            bool yCheck = Mathf.Abs(swipeData.y) < m_SwipeWidth;

            // If the y is positive then it is the left swipe
            if (swipeData.y > 0f && xCheck)
            {
                return SwipeDirection.LEFT;
            }

            // If the y is negative then it is the right swipe
            if (swipeData.y < 0f && xCheck)
            {
                return SwipeDirection.RIGHT;
            }

            // If the x is positive then it is the down swipe
            if (swipeData.x > 0f && yCheck)
            {
                return SwipeDirection.DOWN;
            }

            // If the x is negative then it is the up swipe
            if (swipeData.x < 0f && yCheck)
            {
                return SwipeDirection.UP;
            }

            return SwipeDirection.NONE;
        }

        /// <summary>
        /// Reports a direction only on the frame an axis leaves neutral, so holding an arrow key
        /// gives one event. Vertical is tested first. If both axes leave neutral in the same frame,
        /// only the vertical direction is reported, and the horizontal one is lost because both
        /// last values are already updated.
        /// </summary>
        private SwipeDirection DetectKeyboardEmulatedSwipe()
        {
            // Get the horizontal and vertical values from the input
            float horizontalValue = Input.GetAxis("Horizontal");
            float verticalValue = Input.GetAxis("Vertical");

            // Check if the last frame of input has neutral horizontal input and there is currently some horizontal input
            bool horizontalCheck = Mathf.Abs(m_LastHorizontalValue) < float.Epsilon;

            // Check if the last frame has neutral vertical input and the current input is not neutral
            bool verticalCheck = Mathf.Abs(m_LastVerticalValue) < float.Epsilon;

            // Update the last values for the next frame to use
            m_LastHorizontalValue = horizontalValue;
            m_LastVerticalValue = verticalValue;

            // Handle the four cases of non neutral input and if the last frame was neutral for that axis
            if (verticalValue > 0f && verticalCheck)
            {
                return SwipeDirection.UP;
            }

            if (verticalValue < 0f && verticalCheck)
            {
                return SwipeDirection.DOWN;
            }

            if (horizontalValue > 0f && horizontalCheck)
            {
                return SwipeDirection.RIGHT;
            }

            if (horizontalValue < 0f && horizontalCheck)
            {
                return SwipeDirection.LEFT;
            }

            // Otherwise there is no gesture for this frame
            return SwipeDirection.NONE;
        }

        private bool isLongSwipe()
        {
            return IsLongSwipeLR() || IsLongSwipeUD();
        }

        private bool IsLongSwipeUD()
        {
            return LongSlidAction == LongSwipeAction.LONG_SWIPE_DOWN || LongSlidAction == LongSwipeAction.LONG_SWIPE_UP;
        }

        private bool IsLongSwipeLR()
        {
            return LongSlidAction == LongSwipeAction.LONG_SWIPE_LEFT || LongSlidAction == LongSwipeAction.LONG_SWIPE_RIGHT;
        }

        /// <summary>
        /// Drives the repeating scroll while a press is held. Nothing happens until 0.8 s after the
        /// press, and only once the pointer is at least 45 px from the down position. A new
        /// direction is returned at once. The same direction at the same speed state is returned
        /// again each time m_TargetSendTime passes. A speed-state change within the same direction
        /// only reschedules and returns NO_SWIPE. Example: holding 120 px right (GENERAL_SLID)
        /// fires an event every 0.4 s.
        /// </summary>
        private LongSwipeAction getLongSwipeAction()
        {
            // A press released before 0.8 s takes the ordinary swipe and click path, however far
            // it was dragged.
            if (Time.time - m_MouseDownTime > 0.8f)
            {
                // Set up the new Vector to be the current position of the pointer
                Vector2 mousePosition = Input.mousePosition;
                Vector2 originData = mousePosition - m_MouseDownPosition;
                if (originData.magnitude < 45)
                {
                    return LongSwipeAction.NO_SWIPE;
                }
                // Detect the direction from the touchdown to the current position
                LongSwipeAction newAction = GetCurrentDirection(originData);
                SLIDESTATE currState = GetCurrentSLidState(originData);
                if (newAction == lastAction && LastSlidState == currState)
                {
                    if (Time.time >= m_TargetSendTime && isLongSwipe())
                    {
                        CalTargetSendTime(originData, currState);
                        lastAction = newAction;
                        return newAction;
                    }
                }
                else
                {
                    // A direction change is returned at once rather than waiting for
                    // m_TargetSendTime. This includes the first direction of a press, since
                    // lastAction starts at NO_SWIPE. When the offset falls back inside ±45 px,
                    // newAction is NO_SWIPE and nothing is sent. Crossing 45 px again then fires
                    // immediately.
                    if (newAction != lastAction)
                    {
                        CalTargetSendTime(originData, currState);
                        lastAction = newAction;
                        return lastAction;
                    }
                    else
                    {
                        if (currState != SLIDESTATE.LOW_SLID)   //如果当前方向下的滑动状态不是低速滑动 稍微延迟0.3秒发送
                        {
                            CalTargetSendTime(originData, currState, true);
                        }
                        else//低速滑动 按对应的时间间隔发送
                        {
                            CalTargetSendTime(originData, currState);
                        }
                    }
                }
            }
            return LongSwipeAction.NO_SWIPE;
        }

        /// <summary>
        /// Besides returning a direction, this locks LongSlidAction on the first call that passes
        /// the 45 px test. The lock holds until release, so a drag that turns from horizontal to
        /// vertical keeps reporting only the first axis. With the lock set, an offset within ±45 px
        /// on that axis returns NO_SWIPE but keeps the lock.
        /// </summary>
        private LongSwipeAction GetCurrentDirection(Vector2 originData)
        {
            // 如果已经处于 长滑动状态
            if (isLongSwipe())
            {
                if (IsLongSwipeLR()) //如果当前方向已经确定为左右，则后续不再触发另一个方向
                {
                    if (originData.x < -45)//长滑动状态下 放大滑动
                    {
                        return LongSwipeAction.LONG_SWIPE_LEFT;
                    }
                    else if (originData.x > 45)
                    {
                        return LongSwipeAction.LONG_SWIPE_RIGHT;
                    }
                    else
                    {
                        return LongSwipeAction.NO_SWIPE;
                    }
                }
                else//如果当前方向已经确定为上下，则后续不再触发另一个方向
                {
                    if (originData.y > 45)
                    {
                        return LongSwipeAction.LONG_SWIPE_UP;
                    }
                    else if (originData.y < -45)
                    {
                        return LongSwipeAction.LONG_SWIPE_DOWN;
                    }
                    else
                    {
                        return LongSwipeAction.NO_SWIPE;
                    }
                }
            }
            else
            {
                // No behaviour if the swipe is not long enough
                {

                    // Normalise the swipe data to work out what direction the swipe was
                    if (System.Math.Abs(originData.x) > 45 || System.Math.Abs(originData.y) > 45)
                    {
                        Vector2 swipeDataNorm = originData.normalized;
                        SwipeDirection direc = JudgeDirection(swipeDataNorm);
                        switch (direc)
                        {
                            case SwipeDirection.DOWN:
                                LongSlidAction = LongSwipeAction.LONG_SWIPE_DOWN;
                                break;
                            case SwipeDirection.UP:
                                LongSlidAction = LongSwipeAction.LONG_SWIPE_UP;
                                break;
                            case SwipeDirection.LEFT:
                                LongSlidAction = LongSwipeAction.LONG_SWIPE_LEFT;
                                break;
                            case SwipeDirection.RIGHT:
                                LongSlidAction = LongSwipeAction.LONG_SWIPE_RIGHT;
                                break;
                            case SwipeDirection.NONE:
                                LongSlidAction = LongSwipeAction.NO_SWIPE;
                                break;
                        }
                        return LongSlidAction;
                    }
                    else
                    {
                        return LongSwipeAction.NO_SWIPE;
                    }
                }
            }
        }

        private void CalTargetSendTime(Vector2 originData, SLIDESTATE slidState, bool IsDelay = false)
        {
            // TimeInterval and LastSlidState are only ever set together here, so skipping the
            // switch when the state is unchanged still leaves the right interval. LastSlidState is
            // not cleared on release and carries into the next press.
            if (LastSlidState != slidState)  //仅当状态发生改变的时候，更新速度
            {
                switch (slidState)
                {
                    case SLIDESTATE.FAST_SLID:
                        TimeInterval = FAST_SLID_TIME;
                        break;
                    case SLIDESTATE.GENERAL_SLID:
                        TimeInterval = GENERAL_SLID_TIME;
                        break;
                    case SLIDESTATE.LOW_SLID:
                        TimeInterval = SLOW_SLID_TIME;
                        break;
                    default:
                        {
                            TimeInterval = 0;
                        }
                        break;
                }
                LastSlidState = slidState;
            }
            // Used when the speed state changes within one direction and the new state is not
            // LOW_SLID. Example: going from 100 px (LOW_SLID) to 120 px (GENERAL_SLID) schedules
            // the next event 0.3 s ahead. After that the 0.4 s interval applies.
            if (IsDelay)
            {
                m_TargetSendTime = Time.time + FAST_SLID_TIME;
            }
            else
            {
                m_TargetSendTime = Time.time + TimeInterval;
            }
        }

        private SLIDESTATE GetCurrentSLidState(Vector2 originData)
        {
            float distance = 0;
            //根据不同的滑动方向确定其方向上的滑动距离
            if (IsLongSwipeLR())
            {
                distance = System.Math.Abs(originData.x);
                // Caps the offset at 200 px by dragging the down position along behind the
                // pointer. Example: down x 100 and pointer x 350 give distance 250 and move the
                // down x to 150. The offset next frame is then 200, so moving back toward the
                // start lowers the speed state straight away instead of first unwinding the extra
                // 50 px. This frame still uses 250.
                if (distance >= 200)  //将当前滑动状态的最高度定为200
                {
                    if (originData.x < 0)
                    {
                        m_MouseDownPosition.x -= (distance - 200); //需要修正之前预先知足的部分
                    }
                    else
                    {
                        m_MouseDownPosition.x += (distance - 200); //需要修正之前预先知足的部分
                    }
                }
            }
            else if (IsLongSwipeUD())
            {
                distance = System.Math.Abs(originData.y);
                if (distance >= 200)  //将当前滑动状态的最高度定为200
                {
                    if (originData.y < 0)
                    {
                        m_MouseDownPosition.y -= (distance - 200); //需要修正之前预先知足的部分
                    }
                    else
                    {
                        m_MouseDownPosition.y += (distance - 200); //需要修正之前预先知足的部分
                    }
                }
            }

            // Bands on the locked axis, in screen pixels: below 45 NO_SLID, 45 to 105 LOW_SLID
            // (1.8 s), 105 to 150 GENERAL_SLID (0.4 s), 150 and above FAST_SLID (0.3 s). With no
            // axis locked the distance stays 0 and the result is NO_SLID.
            if (distance < 45)
            {
                return SLIDESTATE.NO_SLID;
            }
            else if (distance < 105)
            {
                return SLIDESTATE.LOW_SLID;
            }
            else if (distance < 150)
            {
                return SLIDESTATE.GENERAL_SLID;
            }
            return SLIDESTATE.FAST_SLID;
        }
        private void CheckInputXiaomi()
        {
            // Return the direction of the swipe if one occurred
            SwipeDirection dir = SwipeDirection.NONE;
            if (InputManager.ControllerState.TouchDown)
            {
                // Reset the down position of the mouse
                m_MouseDownPosition = new Vector2(InputManager.ControllerState.TouchPosition.x, InputManager.ControllerState.TouchPosition.y);
            }
            if (InputManager.ControllerState.IsTouching)
            {
                // Set up the new Vector to be the position that the finger has lifted off
                m_MouseUpPosition = new Vector2(InputManager.ControllerState.TouchPosition.x, InputManager.ControllerState.TouchPosition.y);
            }
            if (InputManager.ControllerState.TouchUp)
            {
                dir = DetectSwipeXiaomi();
            }
            // Return true if the fire / select button has been released or the space key has been released
            // or the screen had been touched
            if (InputManager.HmdButtonUp || InputManager.ControllerState.ClickButtonUp)
            {
                // Double clicking will happen if the length of time between two clicks is less than the "DoubleClickTime"
                if ((Time.time - m_LastMouseUpTime) < m_DoubleClickTime)
                {
                    // Tell all of the objects listening to the input that the double click has occurred
                    if (OnDoubleClick != null && dir == SwipeDirection.NONE) // make sure this isn't a swipe
                    {
                        OnDoubleClick();
                    }
                }
                else
                {
                    // Tell all of the objects listening to the input that the single click has occurred
                    if (OnClick != null && dir == SwipeDirection.NONE) // make sure this isn't a swipe
                    {
                        OnClick();
                    }
                }
                m_LastMouseUpTime = Time.time;
            }
            else if (OnSwipe != null)
            {
                // Tell all of the objects listening to the input that the swipe gesture has occurred
                OnSwipe(dir);
            }
            // Tell all of the objects listening to the input that the keyboard cancel key has been hit
            if (OnCancel != null && Input.GetButtonDown("Cancel"))
            {
                OnCancel();
            }
        }

        // With the current set up this function will return the swipe direction
        private SwipeDirection DetectSwipeXiaomi()
        {
            // Set up Vector between the down position of the mouse and the up position of the mouse
            Vector2 swipeData = m_MouseUpPosition - m_MouseDownPosition;
            if (swipeData.magnitude < 0.3)
                return SwipeDirection.NONE;
            // Normalise the swipe data to work out what direction the swipe was
            Vector2 swipeDataNorm = swipeData.normalized;

            // If the mouse up is not in the swipe width then it is not in that direction
            bool xCheck = Mathf.Abs(swipeDataNorm.x) < Mathf.Abs(swipeDataNorm.y) || (Mathf.Abs(swipeDataNorm.y) > 0.4 && Mathf.Abs(swipeDataNorm.x) < 0.7);

            // If the mouse up is not in the swipe width then it is not in that direction
            bool yCheck = Mathf.Abs(swipeDataNorm.x) > Mathf.Abs(swipeDataNorm.y);

            // If the y is positive then it is the down swipe
            if (swipeDataNorm.y > 0f && xCheck)
            {
                return SwipeDirection.DOWN;
            }

            // If the y is negative then it is the up swipe
            if (swipeDataNorm.y < 0f && xCheck)
            {
                return SwipeDirection.UP;
            }

            // If the x is one then it is the right swipe
            if (swipeDataNorm.x > 0f && yCheck)
            {
                return SwipeDirection.RIGHT;
            }

            // If the x is minus one then it is the left swipe
            if (swipeDataNorm.x < 0f && yCheck)
            {
                return SwipeDirection.LEFT;
            }

            return SwipeDirection.NONE;
        }

        /// <summary>
        /// OnNothingClick and OnNothingDoubleClick are raised only through these methods, for
        /// callers outside this class.
        /// </summary>
        public void TriggerNothingClick()
        {
            if (OnNothingClick != null)
            {
                OnNothingClick();
            }
        }

        public void TriggerNothingDoubleClick()
        {
            if (OnNothingDoubleClick != null)
            {
                OnNothingDoubleClick();
            }
        }

        /// <summary>
        /// Drops the references this component holds to subscribers' handlers.
        /// </summary>
        private void OnDestroy()
        {
            OnSwipe = null;
            OnClick = null;
            OnDoubleClick = null;
            OnDown = null;
            OnUp = null;
            OnLongSwipe = null;
            OnCancel = null;
            OnNothingClick = null;
            OnNothingDoubleClick = null;
        }
    }
}
