/*
 * Holds the search input, a header transform for each category, and the placeholder and "more"
 * objects. It passes the return, text-change, bar-search and tiezi-search events to its controller
 * and has no logic of its own.
 */
using UnityEngine;

public class UIViewSearchPanel : UIViewBase
{
    public E.UICtrlSearchPanel uictrl;
    public UIInput searchInput;
    public Transform itemParent;
    public Transform goodsTop;
    public Transform userTop;
    public Transform articleTop;
    public Transform dongtaiTop;
    public Transform userRoot;

    public Transform barTop;

    public Transform tieziTop;

    public GameObject bg;

    public GameObject Barbg;

    /// <summary>
    /// The "none" and "more" objects come in sets for goods, user, article, bar and tiezi; this
    /// view only stores them for the controller.
    /// </summary>
    public GameObject noneGoods;
    
    public GameObject noneUser;

    public GameObject noneArticle;

    public GameObject nonebar;

    public GameObject nonetiezi;

    public GameObject moreGoods;

    public GameObject moreUser;

    public GameObject moreArticle;

    public GameObject morebar;

    public GameObject moretiezi;

    public void OnReturnClickHandler()
    {
        uictrl.OnReturnClickHandler();
    }


    public void OnSearchTextChange()
    {
        uictrl.OnSearchTextChange();
    }

    public void OnSearchBar()
    {

        uictrl.OnSearchBar();

    }

    public void OnSearchTiezi()
    {
        uictrl.OnSearchTiezi();
    }
}
