/*
 * Queues on-screen notices (app notices, battery, phone-call and temperature warnings) and shows
 * one at a time on its own panel. Add sorts each message into one of three queues. The Run
 * coroutine, started in Awake, pulls the most important queued message into a single held slot. It
 * then shows that message when nothing is up, or lets it interrupt the current one by type and
 * priority. ShowMessage fills and activates the matching panel, then counts unscaled time against
 * the message's showTime, which SkipCurrentMessage and ResetTime can cut short. CloseMessage hides
 * the panel, runs the callback and clears the current slot, whether the display timed out or was
 * interrupted.
 */
using DG.Tweening;
using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CenterPrompCtrl : MonoBehaviour {
    [SerializeField]
    private GameObject m_normalObj;
    [SerializeField]
    private GameObject m_batteryObj;
    [SerializeField]
    private GameObject m_telephoneObj;
    [SerializeField]
    private GameObject m_tempratureObj;
    private float m_time;
    Queue<PrompMessage> m_NormalMessageQueue = new Queue<PrompMessage>();
    /// <summary>
    /// Immediate, Battery and Temperature messages share this queue, so they are served first-in
    /// first-out among themselves.
    /// </summary>
    Queue<PrompMessage> m_ImmediateMessageQueue = new Queue<PrompMessage>();
    Queue<PrompMessage> m_TelephoneQueue = new Queue<PrompMessage>();
    PrompMessage m_message;
    /// <summary>
    /// Holds one message taken from the queues but not yet shown. While it is set, GetNextMessage
    /// is not called, so later arrivals wait in their queues even if they are more important.
    /// </summary>
    PrompMessage m_nextMessage;
    /// <summary>
    /// Each battery alert is raised at most once for the lifetime of this component, because
    /// nothing resets these flags.
    /// </summary>
    bool showBatteryAlert20;
    bool showBatteryAlert10;
    /// <summary>
    /// Set in Awake, so if several instances exist, the last one to wake is the one exposed.
    /// </summary>
    public static CenterPrompCtrl _Instance { get; private set; }
    void Awake() {

        _Instance = this;
        // These subscriptions are removed in OnDestroy so the events stop calling into a destroyed
        // component.
        ReceiveMessage.OnPhoneCall += OnPhoneCall;
        ReceiveMessage.OnHighTemprature += OnHighTemprature;
        ReceiveMessage.OnBatteryChange += OnBatteryChange;
        // Run loops forever and is the only place messages move from the queues onto the screen.
        StartCoroutine(Run());
    }

    void OnApplicationFocus(bool state) {
        // Regaining focus ends whatever notice is showing, through the normal close path, so its
        // callback still runs.
        if (state) {
            SkipCurrentMessage();
        }
        else {
        }
    }

    void OnDestroy() {
        ReceiveMessage.OnPhoneCall -= OnPhoneCall;
        ReceiveMessage.OnHighTemprature -= OnHighTemprature;
        ReceiveMessage.OnBatteryChange -= OnBatteryChange;
    }

    void Update() {
        // Debug keys F1 to F6 inject one sample of each type, and F7 skips the current notice. F6
        // goes straight to Add, so its true flag is shown for the default 5 s rather than treated
        // as a hang-up.
        if(Input.GetKeyDown(KeyCode.F1)) {
            Add(new PrompMessage(@"{""name"":""应用名称"",""content"":""normal""}", CenterPrompType.Normal));
        }
        else if(Input.GetKeyDown(KeyCode.F2)) {
            Add(new PrompMessage(@"{""name"":""应用名称"",""content"":""immediate""}", CenterPrompType.Immediate));
        }
        else if(Input.GetKeyDown(KeyCode.F3)) {
            Add(new PrompMessage(@"手机电量剩余20%", CenterPrompType.Battery));
        }
        else if(Input.GetKeyDown(KeyCode.F4)) {
            Add(new PrompMessage(@"false|10000000000|Caller", CenterPrompType.TelePhone));
        }
        else if(Input.GetKeyDown(KeyCode.F5)) {
            Add(new PrompMessage(@"", CenterPrompType.Temprature));
        }
        else if(Input.GetKeyDown(KeyCode.F6)) {
            Add(new PrompMessage(@"true|10000000000|Caller", CenterPrompType.TelePhone));
        }
        else if(Input.GetKeyDown(KeyCode.F7)) {
            SkipCurrentMessage();
        }
    }

    /// <summary>
    /// Routes by type, and any other type value is not queued.
    /// </summary>
    public void Add(PrompMessage message) {
        if(message.type == CenterPrompType.Immediate
            || message.type == CenterPrompType.Battery
            || message.type == CenterPrompType.Temprature) {
            m_ImmediateMessageQueue.Enqueue(message);
        }
        else if(message.type == CenterPrompType.Normal) {
            m_NormalMessageQueue.Enqueue(message);
        }
        else if(message.type == CenterPrompType.TelePhone) {
            m_TelephoneQueue.Enqueue(message);
        }
    }

    /// <summary>
    /// Setting showTime to 0 makes ShowMessage's timer loop exit on its next check, so the close
    /// happens a frame later through CloseMessage. Does nothing when no notice is showing.
    /// </summary>
    public void SkipCurrentMessage() {
        if(m_message == null) {
            return;
        }
        m_message.ResetTime(0);
    }

    /// <summary>
    /// With nothing showing, one frame fetches into the held slot and the next frame shows it, so a
    /// message appears one frame after being dequeued. With something showing, the held message
    /// either interrupts it or waits for it to close.
    /// </summary>
    IEnumerator Run() {
        while(true) {
            if(m_message == null) {
                if(m_nextMessage == null) {
                    m_nextMessage = GetNextMessage();
                }
                else {
                    m_message = m_nextMessage;
                    m_nextMessage = null;
                    m_time = 0;
                    m_message.corou = StartCoroutine(ShowMessage());
                    m_message.hasBeenPlay = true;
                }
            }
            else if(m_nextMessage != null) {
                // Example: a Normal at priority 0 is showing and another Normal at priority 0 is
                // held; neither branch applies, so the second waits. With two Immediate messages
                // at priority 0, the newer replaces the older at once.
                if(m_message.type == m_nextMessage.type) {
                    if(m_nextMessage.priority > m_message.priority) {
                        m_time = 0;
                        CloseMessage();
                        m_message = m_nextMessage;
                        m_nextMessage = null;
                        m_message.corou = StartCoroutine(ShowMessage());
                        m_message.hasBeenPlay = true;
                    }
                    else if(m_nextMessage.priority == m_message.priority) {
                        if(m_nextMessage.type == CenterPrompType.Immediate
                           || m_nextMessage.type == CenterPrompType.TelePhone) {
                            m_time = 0;
                            CloseMessage();
                            m_message = m_nextMessage;
                            m_nextMessage = null;
                            m_message.corou = StartCoroutine(ShowMessage());
                            m_message.hasBeenPlay = true;
                        }
                    }
                }
                else if(m_message.type < m_nextMessage.type) {
                    m_time = 0;
                    // CloseMessage must run before m_message is reassigned: it stops the old
                    // ShowMessage coroutine, which reads m_message each frame and would otherwise
                    // time out and close the new message.
                    CloseMessage();
                    m_message = m_nextMessage;
                    m_nextMessage = null;
                    m_message.corou = StartCoroutine(ShowMessage());
                    m_message.hasBeenPlay = true;
                }
            }
            else {
                m_nextMessage = GetNextMessage();
            }
            yield return null;
        }
    }

    /// <summary>
    /// 获取队列中最重要的消息
    ///  来电消息>即时消息>常规消息
    /// </summary>
    PrompMessage GetNextMessage() {
        if(m_TelephoneQueue.Count > 0) {
            return m_TelephoneQueue.Dequeue();
        }
        if(m_ImmediateMessageQueue.Count > 0) {
            return m_ImmediateMessageQueue.Dequeue();
        }
        if(m_NormalMessageQueue.Count > 0) {
            return m_NormalMessageQueue.Dequeue();
        }
        // Null leaves the held slot empty, so Run tries again on the next frame.
        return null;
    }

    IEnumerator ShowMessage() {
        // These types show the notice panel and wait one frame before the shared timer.
        if(m_message.type == CenterPrompType.Normal || m_message.type == CenterPrompType.Immediate) {//Normal or Immediate
            // Content is {"name":..,"content":..}: the app's name and its notice.
            JsonData notice = JsonMapper.ToObject(m_message.content);
            m_normalObj.SetActive(true);
            m_normalObj.transform.Find("Name").GetComponent<Text>().text = notice["name"].ToString();
            m_normalObj.transform.Find("Text").GetComponent<Text>().text = notice["content"].ToString();
            yield return null;
        }
        else if(m_message.type == CenterPrompType.Battery) {//Battery
            m_batteryObj.SetActive(true);
            m_batteryObj.transform.Find("Text").GetComponent<Text>().text = m_message.content;
        }
        else if(m_message.type == CenterPrompType.TelePhone) {
            // Content is flag|number|name; fewer than three fields throws when indexing.
            var values = m_message.content.Split('|');
            var isHangUp = values[0];
            var phoneNumber = values[1];
            var callerName = values[2];
            m_telephoneObj.SetActive(true);
            if(isHangUp.Equals("false")) {
                // A call that has not hung up stays up for 100 seconds, replacing the showTime it
                // was created with, such as 60 from OnPhoneCall.
                m_message.ResetTime(100);
            }
            // Falls back to the number when the name is empty, so false|10000000000| shows
            // 10000000000.
            m_telephoneObj.transform.Find("Name").GetComponent<Text>().text = string.IsNullOrEmpty(callerName) ? phoneNumber : callerName;
        }
        else if(m_message.type == CenterPrompType.Temprature) {
            m_tempratureObj.SetActive(true);
        }
        float time = 0;
        // showTime is re-read on every pass, so ResetTime or SkipCurrentMessage during display
        // takes effect at once. Unscaled time keeps counting even when Time.timeScale is 0.
        while(time < m_message.showTime) {
            time += Time.unscaledDeltaTime;
            Debug.Log(time);
            yield return null;
        }
        CloseMessage();
    }

    /// <summary>
    /// Requires m_message to be set. It is reached both when a display times out and when Run
    /// interrupts one, and the callback fires on either path.
    /// </summary>
    public void CloseMessage() {
        if(m_message.type == CenterPrompType.Normal) {
            Debug.Log("close normal");
            m_normalObj.SetActive(false);
        }
        else if(m_message.type == CenterPrompType.Immediate) {
            m_normalObj.SetActive(false);
        }
        else if(m_message.type == CenterPrompType.Battery) {
            m_batteryObj.SetActive(false);
        }
        else if(m_message.type == CenterPrompType.TelePhone) {
            m_telephoneObj.SetActive(false);
        }
        else if(m_message.type == CenterPrompType.Temprature) {
            m_tempratureObj.SetActive(false);
        }
        if(m_message.OnCallBack != null) {
            m_message.OnCallBack();
        }
        if(m_message.corou != null) {
            // From ShowMessage's own end this stops the finishing coroutine; from Run it stops the
            // interrupted display.
            StopCoroutine(m_message.corou);
        }
        m_message = null;
    }

    #region 监听视频外部通知
    /// <summary>
    /// 监听来电通知
    /// </summary>
    /// <param name="value"></param>
    void OnPhoneCall(string value) {
        Debug.Log(value);
        // A false flag queues a 60-second call notice. Any other flag ends whatever notice is
        // showing, not only a call.
        if(value.Split('|')[0].Equals("false")) {
            Add(new PrompMessage(value, CenterPrompType.TelePhone, 60));
        }
        else {
            SkipCurrentMessage();
        }
    }
    /// <summary>
    /// 监听温度过高
    /// </summary>
    void OnHighTemprature() {
        // Application.Quit runs from CloseMessage, so the app quits whenever this notice closes,
        // whether it timed out after 5 s, was skipped or was interrupted.
        Add(new PrompMessage("手机温度过高，将退出VR场景", CenterPrompType.Temprature, 5, () => { Application.Quit(); }));

    }

    /// <summary>
    /// 监听电量
    /// </summary>
    /// <param name="message"></param>
    void OnBatteryChange(string message) {
        var fields = message.Split('|');
        // Only the first field is used, as an integer percent, and a non-integer throws from
        // int.Parse.
        float value = int.Parse(fields[0]) / 100.0f;
        value = Mathf.Clamp01(value);
        // Example: 15 gives 0.15 and raises only the 20% alert, while 10 gives 0.1 and raises only
        // the 10% alert. A first reading of 5 also skips the 20% alert because it is not above
        // 0.1.
        if(!showBatteryAlert20 && value <= 0.2f && value > 0.1f) {
            showBatteryAlert20 = true;
            Add(new PrompMessage("电量不足20%", CenterPrompType.Battery));
        }
        if(!showBatteryAlert10 && value <= 0.1f) {
            showBatteryAlert10 = true;
            Add(new PrompMessage("电量不足10%", CenterPrompType.Battery));
        }

    }
    #endregion
}

/// <summary>
/// Carries one notice's content, type, display time, priority and close callback. Content, type and
/// priority are fixed at construction; only showTime changes, through ResetTime.
/// </summary>
public class PrompMessage {

    /// <summary>
    /// These constructors default to Normal, 5 seconds, no callback and priority 0. Only the
    /// five-argument one sets a priority, so every message built in CenterPrompCtrl has priority 0.
    /// </summary>
    public PrompMessage(string content) {
        this.content = content;
        type = CenterPrompType.Normal;
        showTime = 5;
        OnCallBack = null;
        hasBeenPlay = false;
        priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type) {
        this.content = content;
        this.type = type;
        showTime = 5;
        OnCallBack = null;
        hasBeenPlay = false;
        priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type, float showTime) {
        this.content = content;
        this.type = type;
        this.showTime = showTime;
        OnCallBack = null;
        hasBeenPlay = false;
        priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type, float showTime, Action OnCallBack) {
        this.content = content;
        this.type = type;
        this.showTime = showTime;
        this.OnCallBack = OnCallBack;
        hasBeenPlay = false;
        priority = 0;
    }

    public PrompMessage(string content, CenterPrompType type, float showTime, Action OnCallBack, int priority) {
        this.content = content;
        this.type = type;
        this.showTime = showTime;
        this.OnCallBack = OnCallBack;
        hasBeenPlay = false;
        this.priority = priority;
    }

    public string content { get; private set; }
    public CenterPrompType type { get; private set; }
    public float showTime { get; private set; }
    Coroutine m_corou;
    public Coroutine corou {
        get {
            return m_corou;
        }
        // Assigning the coroutine also marks the message as played.
        set {
            m_corou = value;
            hasBeenPlay = true;
        }
    }
    public Action OnCallBack;
    public int priority { get; private set; }
    public bool hasBeenPlay {
        get; set;
    }

    /// <summary>
    /// Because ShowMessage re-reads showTime each frame, a value at or below the time already
    /// elapsed ends the display on the next frame.
    /// </summary>
    public void ResetTime(float time) {
        showTime = time;
    }
}
