/*
 * Drives a panel where the user writes a question, an answer or a reply, with
 * MarketManager.Instance.WriteType choosing which. Open sets the header and visible sections from
 * that mode. In question mode it also reads the coin balance and greys out the reward tiers the
 * balance cannot cover. Update grows the input collider and scrolls as the text label gets taller.
 * SendQuestionOrAnswer throttles sends, disables the submit button and opens the UICtrlJiaZaiTips
 * panel; OpenEnable, which Open registers with GUIManager, turns the button back on, and the
 * success events bound in Awake clear the input and close the panel.
 */
using UnityEngine;
using System;

namespace E
{
    [UICtrlBaseAttribute]
    public class UICtrlAddAnswerPanel : UICtrlViewRelateBase<UIViewAddAnswerPanel>
    {
        public UICtrlAddAnswerPanel()
        {

        }

        public override void Awake()
        {
            base.Awake();

            // Both success handlers are bound once here and stay bound while the panel is closed,
            // so each of them returns early unless the panel is initialised and open.
            AddListener("SendQuestionSuccess", SendQuestionSuccess);
            AddListener("SendAnswerSuccess", SendAnswerSuccess);
            SetAnimInfoMsgDialog();
        }

        public override bool Init()
        {
            if (!base.Init())
            {
                return false;
            }

            // Gives the view a back-reference to this controller.
            _cachedView.uictrl = this;

            return true;
        }

        public override bool Close(bool ignoreAnim)
        {
            if (false == base.Close(ignoreAnim))
            {
                return false;
            }

            // Clearing the text and re-enabling submit here means the next Open starts with an
            // empty input and a usable button, even if a send left the button disabled.
            _cachedView.CommentInput.value = string.Empty;
            _cachedView.submit.enabled = true;

            return true;
        }
       

        public override bool Open(object value, bool ignoreAnim)
        {
            if (false == base.Open(value, ignoreAnim))
            {
                return false;
            }
            // Replaces whatever callback GUIManager held in JiaZaiCloseState with OpenEnable.
            // Apart from Close, this is the only place in the class that turns submit back on.
            GUIManager.Instance.JiaZaiCloseState = new System.Action(OpenEnable);
            
            // Mode setup must run before IsCoin, because in question mode it refreshes myCoin,
            // which IsCoin compares against each tier.
            IsWriteQuestionOrAnswer();
            IsCoin();//是不是能选
            return true;
        }

        /// <summary>
        /// Last label height that was laid out. It starts at 300, so the first height of 280 or
        /// more that differs from 300 triggers a relayout.
        /// </summary>
        int startHeight = 300;
        public override void Update()
        {
            base.Update();
            if (!_isInit || !_isOpen)
                return;

            // A taller label pushes the layout up by half the extra height. For a height of 320,
            // the collider becomes 600 by 340, height is (320 - 280) / 2 = 20, the scroll view
            // springs to y 20 and the label moves to (-5, 40, 0). Integer division drops the half,
            // so 321 also gives 20.
            if(_cachedView.concentLabel.height >= 280)
            {
                // Relayout runs only when the height changes, so the spring is not restarted every
                // frame.
                if(startHeight != _cachedView.concentLabel.height)
                {
                    float ihei = 300 + (_cachedView.concentLabel.height - 280);
                    _cachedView.concentInput.GetComponent<BoxCollider>().size = new Vector3(600, ihei, 0);

                    int height = (int)(_cachedView.concentLabel.height - 280) / 2;
                    SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0, 0, 0) + Vector3.up * height, 10);

                    _cachedView.concentLabel.transform.localPosition = new Vector3(-5, 20, 0) + Vector3.up * height;
                    startHeight = _cachedView.concentLabel.height;
                }
            }
            else
            {
                // Below 280, the default collider, scroll position and label position are
                // reapplied every frame.
                _cachedView.concentInput.GetComponent<BoxCollider>().size = new Vector3(600, 300, 0);
                SpringPanel.Begin(_cachedView.scrollview.gameObject, new Vector3(0, 0, 0), 100);
                _cachedView.concentLabel.transform.localPosition = new Vector3(-5, 20, 0);
            }
        }
       
        

        //判断我要提问OR我要回答OR回复
        public void IsWriteQuestionOrAnswer()
        {
            if(MarketManager.Instance.WriteType == WriteQuestionOrAnswer.Question)
            {
                // myCoin is refreshed only in question mode; answer and reply modes leave it at
                // its previous value.
                myCoin = AppManager.Instance.UserData.CoinNum;
                _cachedView.valuelabel.text = AppManager.Instance.UserData.CoinNum.ToString();
                _cachedView.topname.text = "我要提问";
                _cachedView.tiwen.SetActive(true);
                _cachedView.huida.SetActive(false);
                // Preselects the 5-coin tier. If the balance is under 5 this does nothing, and
                // costNum keeps its earlier value.
                OnClickSelece5();
            }

            if(MarketManager.Instance.WriteType == WriteQuestionOrAnswer.Answer)
            {
                _cachedView.topname.text = "我要回答";
                _cachedView.tiwen.SetActive(false);
                _cachedView.huida.SetActive(true);
                // In answer mode the header shows the reward price of the question being answered,
                // read from MarketManager.Instance.Interlocution.
                _cachedView.publish.text = "悬赏" + MarketManager.Instance.Interlocution.price + "红币";
            }

            if(MarketManager.Instance.WriteType == WriteQuestionOrAnswer.HuiFu)
            {
                _cachedView.topname.text = "回复";
                _cachedView.tiwen.SetActive(false);
                _cachedView.huida.SetActive(false);
            }

        }

        //提交提问
        public void SendQuestionSuccess()
        {
            // This guard is needed because the listener stays registered after the panel closes.
            if (!_isInit || !_isOpen)
                return;

            _cachedView.CommentInput.value = string.Empty;
            AppManager.Instance.MarketData.SendGetNewQuestionRequest(10, 0);
            GUIFrontUIManager.Instance.CloseUI(this);
        }

       
        //提交回答OR提问
        float _lastSendTime;
        /// <summary>
        /// Sends the input as a new question, or as an answer or reply. It refuses when the input
        /// is empty or when the last issued send was under three seconds ago: a send at 12.0 s
        /// blocks presses until 15.0 s of real time, whatever the time scale.
        /// </summary>
        public void SendQuestionOrAnswer()
        {
            if (Time.realtimeSinceStartup - _lastSendTime < 3f)
            {
                UITipsManager.Instance.ShowMsg("发送过于频繁，请稍后再试！");
                return;
            }
            
            if (!string.IsNullOrEmpty(_cachedView.CommentInput.value))
            {
                if(MarketManager.Instance.WriteType == WriteQuestionOrAnswer.Question)
                {
                    // The if covers only the statistics call, which is sent only when the user has
                    // no telephone number. The question request below goes out either way and
                    // carries costNum as the chosen reward.
                    if(string.IsNullOrEmpty(AppManager.Instance.UserData.Telephoneno))
                    StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.AllQuestions,-1,-1,-1,AppManager.Instance.UserData.Telephoneno);
                    HttpNetworkManager.Instance.SendAddNewQuestionRequest(_cachedView.CommentInput.value,costNum);
                    // The throttle time is stamped only after a request has actually been issued.
                    _lastSendTime = Time.realtimeSinceStartup;
                }

                if(MarketManager.Instance.WriteType == WriteQuestionOrAnswer.Answer || MarketManager.Instance.WriteType == WriteQuestionOrAnswer.HuiFu)
                {
                    if (string.IsNullOrEmpty(AppManager.Instance.UserData.Telephoneno))
                        StatisticsManager.Instance.SendNewStatistics(ENewStatisticsType.AllAnswers, -1, -1,-1,AppManager.Instance.UserData.Telephoneno);
                    // A missing question or answer record is sent as id 0. A reply goes through
                    // the same request as an answer.
                    int qid = MarketManager.Instance.Interlocution == null ? 0 : MarketManager.Instance.Interlocution.qid;
                    int aid = MarketManager.Instance.AnswerInfo == null ? 0 : MarketManager.Instance.AnswerInfo.aid;
                    AppManager.Instance.UserData.SendWriteAnswerRequest(qid, aid, _cachedView.CommentInput.value);
                    _lastSendTime = Time.realtimeSinceStartup;
                }
                // Submit stays disabled until OpenEnable or Close re-enables it, which blocks
                // repeat presses until then.
                _cachedView.submit.enabled = false;
                GUIFrontUIManager.Instance.OpenUI<UICtrlJiaZaiTips>();
            }
            else
            {
                UITipsManager.Instance.ShowMsg("内容不能为空");
            }
        }
        /// <summary>
        /// Open stores this callback in GUIManager.JiaZaiCloseState. It does nothing once the panel
        /// is closed.
        /// </summary>
        public void OpenEnable()
        {
            if (!_isInit || !_isOpen)
                return;

            _cachedView.submit.enabled = true;
        }
       
        //提交回答OR提问后关闭当前界面
        public void SendAnswerSuccess()
        {
            if (!_isInit || !_isOpen)
                return;

            _cachedView.CommentInput.value = string.Empty;
            // Replaces AnswerInfo with a fresh EAnswerInfo, so the next answer reads aid from that
            // new object rather than from the one just answered.
            MarketManager.Instance.AnswerInfo = new EAnswerInfo();
            GUIFrontUIManager.Instance.CloseUI(this);
        }

        /// <summary>
        /// All three tier handlers work the same way. A handler acts only when myCoin covers its
        /// tier; it then stores the tier in costNum and shows the coin sprite for that tier and the
        /// select sprite for the other two. With myCoin at 8, a press on 10 or 20 changes nothing.
        /// </summary>
        public void OnClickSelece5()
        {
            if(myCoin >= 5)
            {
                costNum = 5;
                _cachedView.select5.gameObject.SetActive(false);
                _cachedView.coin5.gameObject.SetActive(true);

                _cachedView.select10.gameObject.SetActive(true);
                _cachedView.coin10.gameObject.SetActive(false);

                _cachedView.select20.gameObject.SetActive(true);
                _cachedView.coin20.gameObject.SetActive(false);
            }
        }

        public void OnClickSelece10()
        {
            if(myCoin >= 10)
            {
                costNum = 10;
                _cachedView.select5.gameObject.SetActive(true);
                _cachedView.coin5.gameObject.SetActive(false);

                _cachedView.select10.gameObject.SetActive(false);
                _cachedView.coin10.gameObject.SetActive(true);

                _cachedView.select20.gameObject.SetActive(true);
                _cachedView.coin20.gameObject.SetActive(false);
            }
        }

        public void OnClickSelece20()
        {
            if (myCoin >= 20)
            {
                costNum = 20;
                _cachedView.select5.gameObject.SetActive(true);
                _cachedView.coin5.gameObject.SetActive(false);

                _cachedView.select10.gameObject.SetActive(true);
                _cachedView.coin10.gameObject.SetActive(false);

                _cachedView.select20.gameObject.SetActive(false);
                _cachedView.coin20.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Both fields persist across opens. myCoin is the balance last read in question mode, and
        /// costNum is the reward last picked; only costNum is sent.
        /// </summary>
        private int myCoin = 0;
        private int costNum = 0;
        /// <summary>
        /// Enables or greys out each tier button against myCoin. With myCoin at 12, the 5 and 10
        /// buttons are enabled with white sprites and grey (107, 107, 107) labels, while the 20
        /// button is disabled and drawn in the no-write colours.
        /// </summary>
        public void IsCoin()
        {
            if (myCoin >= 5)
            {                
                _cachedView.select5.color = UIConstDefine.WhiteColor;
                _cachedView.label5.color = new Color(107f / 255f, 107f / 255f, 107f / 255f, 1);                
                _cachedView.select5.gameObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {
                _cachedView.select5.color = UIConstDefine.NoWriteQuestionColor;
                _cachedView.label5.color = UIConstDefine.Grey1LabelColor;              
                _cachedView.select5.gameObject.GetComponent<UIButton>().enabled = false;
            }

            if (myCoin >= 10)
            {              
                _cachedView.select10.color = UIConstDefine.WhiteColor;
                _cachedView.label10.color = new Color(107f / 255f, 107f / 255f, 107f / 255f, 1);
                
                _cachedView.select10.gameObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {               
                _cachedView.select10.color = UIConstDefine.NoWriteQuestionColor;
                _cachedView.label10.color = UIConstDefine.Grey1LabelColor;
               
                _cachedView.select10.gameObject.GetComponent<UIButton>().enabled = false;
            }

            if (myCoin >= 20)
            {                
                _cachedView.select20.color = UIConstDefine.WhiteColor;
                _cachedView.label20.color = new Color(107f / 255f, 107f / 255f, 107f / 255f, 1);
               
                _cachedView.select20.gameObject.GetComponent<UIButton>().enabled = true;
            }
            else
            {                
                _cachedView.select20.color = UIConstDefine.NoWriteQuestionColor;
                _cachedView.label20.color = UIConstDefine.Grey1LabelColor;
               
                _cachedView.select20.gameObject.GetComponent<UIButton>().enabled = false;
            }
        }
        
       

        //点击返回
        public void OnReturnClickHandler()
        {
            // Clears the answer target and the input, then closes this panel and the
            // UICtrlJiaZaiTips panel that a send may have opened.
            MarketManager.Instance.AnswerInfo = new EAnswerInfo();
            _cachedView.CommentInput.value = string.Empty;
            GUIFrontUIManager.Instance.CloseUI(this);
            GUIFrontUIManager.Instance.CloseUI<UICtrlJiaZaiTips>();
        }
        //安卓返回
        public override void AndroidReturnEvent()
        {
            // The hardware back button and the swipe share one path, which acts only while the
            // panel is open.
            SwipeLeftEvent();
        }

        //从左到右滑动
        public override void SwipeLeftEvent()
        {
            if (_isOpen)
            {
                this.OnReturnClickHandler();
            }
        }
    }
}
