/*
 * Drives the text, arrow and spinner of a pull-to-refresh header and a load-more footer. Each
 * Change method moves an arrow one eased step toward a target angle per call. DragTo methods
 * switch a part into loading mode, and Stop, Finish and NoMoreToGet leave it. LateUpdate spins
 * each spinner while its loading flag is set. The footer's arrow angle and wording follow
 * E.UICtrlGetMyMessagepanel.Instance.refreshResvers, and the header's last-refresh text comes from
 * a per-key timestamp in PlayerPrefs.
 */
using UnityEngine;
using System;
using E;

public class UIViewDragToReferesh : MonoBehaviour {
	public Transform upAndDownSprite;
	public UISprite rotateSprite;
	public UILabel refreshLabel;
	public UILabel lastRefreshLabel;
	public Transform  getMoreUpAndDown;
	public UISprite getMoreRotate;
	public UILabel getMoreLabel;

	[HideInInspector]
	public bool IsLoading = false;
	bool IsGetMoreLoading = false;

	public void ChangeWhenDrag()
	{
		refreshLabel.text = "松开刷新";
		// Quaternion.Lerp clamps t to 0..1, so at 60 fps each call covers about a sixth of the
		// remaining angle and the arrow nears 180° only over repeated calls.
		upAndDownSprite.rotation = Quaternion.Lerp(upAndDownSprite.rotation,Quaternion.Euler(new Vector3(0, 0, 180)),10*Time.deltaTime);
	}

	public void ChangeWhenGetMore()
	{
		getMoreLabel.text = "松开刷新";
		getMoreUpAndDown.rotation = Quaternion.Lerp(getMoreUpAndDown.rotation,Quaternion.Euler(new Vector3(0, 0, 0)),10*Time.deltaTime);
	}

	public void StopRefreshLoad()
	{
		refreshLabel.text = "刷新成功";
		IsLoading = false;
		rotateSprite.gameObject.SetActive(false);
	}

	public void StopGetMoreLoad()
	{
		// When refreshResvers is set the footer works as a pull-down control, so the arrow is left
		// near upright; otherwise it is flipped to 180° with pull-up wording.
		if(E.UICtrlGetMyMessagepanel.Instance.refreshResvers)
		{
			getMoreUpAndDown.rotation = Quaternion.Euler(new Vector3(0, 0, 9));
			getMoreLabel.text = "下拉刷新";
			IsGetMoreLoading = false;
			getMoreRotate.gameObject.SetActive(false);
			getMoreUpAndDown.gameObject.SetActive(true);
			
		}
		else
		{
			getMoreLabel.text = "上拉刷新";
			IsGetMoreLoading = false;
			getMoreRotate.gameObject.SetActive(false);
			getMoreUpAndDown.gameObject.SetActive(true);
			getMoreUpAndDown.rotation = Quaternion.Euler(new Vector3(0, 0, 180));
		}
	}

	public void StopGetMoreLoadFromTop()
	{
		getMoreUpAndDown.rotation = Quaternion.Euler(new Vector3(0, 0, 0f));
		getMoreLabel.text = "下拉刷新";
		IsGetMoreLoading = false;
		getMoreRotate.gameObject.SetActive(false);
		getMoreUpAndDown.gameObject.SetActive(true);
	}

	public void NormalRefresh(string s)
	{
		refreshLabel.text = "下拉刷新";
		lastRefreshLabel.text = CalculateLastRefreshTime(s);
	}

	public void DragToRefresh(string s)
	{
		// A missing reference returns before any change, so IsLoading stays false and the stored
		// time is not updated.
		if (refreshLabel == null)
		{
			return;
		}
		if (rotateSprite == null)
		{
			return;
		}
		if (upAndDownSprite == null)
		{
			return;
		}
		if (lastRefreshLabel == null)
		{
			return;
		}
		refreshLabel.text = "正在刷新";
		rotateSprite.gameObject.SetActive(true);
		IsLoading = true;
		upAndDownSprite.gameObject.SetActive(false);
		// This call also stores the current time, so the next refresh measures from now.
		lastRefreshLabel.text = CalculateLastRefreshTime(s);
	}

	public void DragToGetMore()
	{
		getMoreLabel.text = "正在刷新";
		getMoreRotate.gameObject.SetActive(true);
		IsGetMoreLoading = true;
		getMoreUpAndDown.gameObject.SetActive(false);
	}

	public void FinishRefresh()
	{
		refreshLabel.text = "下拉刷新";
		upAndDownSprite.gameObject.SetActive(true);
		upAndDownSprite.rotation = Quaternion.identity;
		rotateSprite.gameObject.SetActive(false);	
	}


	public void ChangeWhenDragReturn()
	{
		refreshLabel.text = "下拉刷新";
		upAndDownSprite.rotation = Quaternion.Lerp(upAndDownSprite.rotation,Quaternion.Euler(new Vector3(0, 0, 0)),10*Time.deltaTime);
	}

	public void ChangeWhenGetMoreReturn()
	{
		// If Instance is null, the pull-up branch is taken.
		if(E.UICtrlGetMyMessagepanel.Instance != null && E.UICtrlGetMyMessagepanel.Instance.refreshResvers)
		{
			getMoreLabel.text = "下拉刷新";
			getMoreUpAndDown.rotation = Quaternion.Lerp(getMoreUpAndDown.rotation,Quaternion.Euler(new Vector3(0, 0, 0)),10*Time.deltaTime);
		}
		else
		{
			getMoreLabel.text = "上拉刷新";
			getMoreUpAndDown.rotation = Quaternion.Lerp(getMoreUpAndDown.rotation,Quaternion.Euler(new Vector3(0, 0, 180)),10*Time.deltaTime);
		}
	}

	public void NoMoreToGet()
	{
		getMoreUpAndDown.gameObject.SetActive(false);
		getMoreRotate.gameObject.SetActive(false);
		getMoreLabel.text = "没有更多内容";
	}

	/// <summary>
	/// Uses a PlayerPrefs key per suffix r. The first call stores the time and returns null.
	/// Otherwise it stores now and describes the old time: 30 minutes gives "30 minutes ago", 90
	/// minutes gives the old HH:mm, and a day or more adds the date.
	/// </summary>
	private string CalculateLastRefreshTime(string r)
	{
		System.DateTime dateTime = System.DateTime.Now;		//当前时间
		string lastTime = PlayerPrefs.GetString("lastRefreshTime"+r);
		
		//这是一个新的userid
		if(lastTime == string.Empty)
		{
			// The time is saved in the current culture's default format, which DateTime.Parse
			// reads back below.
			PlayerPrefs.SetString("lastRefreshTime"+r,dateTime.ToString());
			return null;
		}
		else
		{
			PlayerPrefs.SetString("lastRefreshTime"+r,dateTime.ToString()); 	//刷新时更新时间
			
			System.DateTime lastTimeDate = System.DateTime.Parse(lastTime);
			
			System.TimeSpan span = dateTime - lastTimeDate;
			
			if(span.TotalMinutes < 1)
			{
				return "上次刷新时间：刚刚";
			}
			else
			{
				if(span.TotalHours < 1)
				{
					// span.Minutes is only the minutes part, but under one hour that equals the
					// whole gap.
					return "上次刷新时间："+span.Minutes.ToString() + "分钟以前";
				}
				else if(span.TotalHours >= 1 && span.TotalHours < 24)
				{
					return "上次刷新时间："+lastTimeDate.ToString("HH:mm");
				}
				else
				{
					return "上次刷新时间："+lastTimeDate.ToString("yy-MM-dd HH:mm");
				}
			}
		}			
	}

	void LateUpdate()
	{
		if(IsLoading)
		{
			// 50 degrees per second about the world z axis, independent of frame rate.
			rotateSprite.transform.Rotate (Vector3.forward * 50 * Time.deltaTime, Space.World);
		}
		if(IsGetMoreLoading)
		{
			getMoreRotate.transform.Rotate (Vector3.forward * 50 * Time.deltaTime, Space.World);
		}
	}
}
