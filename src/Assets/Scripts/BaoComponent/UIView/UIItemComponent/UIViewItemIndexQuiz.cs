/*
 * Holds the labels and the quiz and noQuiz objects of one quiz row, and passes its two public
 * button handlers to uictrl unchanged.
 */
using UnityEngine;

public class UIViewItemIndexQuiz : UIItemBase {
    public E.UICtrlItemIndexQuiz uictrl;

    public UILabel culate;
    public UILabel actual;
    public UILabel bName;
    public UILabel hbNum;

    public GameObject quiz;
    public GameObject noQuiz;

    public void OnClickQuiz() {
        uictrl.OnClickQuiz();
    }

    public void OnClickNoQuiz() {
        uictrl.OnClickNoQuiz();
    }
}
