/*
 * A list item with title, time, comment and description labels; clicking it calls the controller's
 * OnClickArticle.
 */
using UnityEngine;

public class UIViewSearchArticleItem : UIItemBase {
  public UILabel TitleLabel;
  public UILabel TimeLabel;
  public UILabel CommentLabel;
  public UILabel DescriptionLabel;
  public E.UICtrlSearchArticleItem uictrl;
  public Transform commentSpriteTrans;
  private void OnClick () {
    uictrl.OnClickArticle();
  }
}
