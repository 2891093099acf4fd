/*
 * Draws one expedition slot. Awake shows it dark and closed. SetItem tints it by the saved
 * expedition state, builds its name list and starts a countdown coroutine. onClick opens the
 * expedition info only after SetItem has run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Leaf_Expedition_Item : MonoBehaviour {
	public int index;
	public UITexture[] textures;
	public UILabel label;
	public GameObject select;
	public InfoExpedition expedition;

    [Header("남은 시간 체크")]
	public GameObject goTime;
	public UILabel lbTime;
	public GameObject goNotice;

	bool isOpen = false;
	
	void Awake()
	{
		for(int i=0; i<textures.Length;i++)
		{
			textures[i].color = Color.black;
		}
		select.SetActive(false);
		goTime.SetActive(false);
		goNotice.SetActive(false);
	}
	
	
	public void SetItem(int _index)
	{
		isOpen = true;
		
		index = _index;

		DataManager.GetExpeditionInfo _getInfo = DataManager.ins.GetExpedition(index);

		// No saved expedition tints the slot green. An end time still ahead (CompareTime positive)
		// tints it red. Otherwise it is white and the notice is shown.
		if( _getInfo == null )
		{
			for (int i = 0; i < textures.Length; i++)
			{
				textures[i].color = Color.green;
			}
			goNotice.SetActive(false);
		}
		else if (IxvedexCal.CompareTime(_getInfo.end, PRealDate.Time) > 0)
		{
			for (int i = 0; i < textures.Length; i++)
			{
				textures[i].color = Color.red;
			}
			goNotice.SetActive(false);
		}
		else
		{
			for (int i = 0; i < textures.Length; i++)
			{
				textures[i].color = Color.white;
			}
			goNotice.SetActive(true);
		}
		
		select.SetActive(true);
		expedition = DicExpedition.GetInfo(index);

		label.text = string.Empty;

		// Each entry is a message id; three names give "A, B, C", with no comma after the last.
		for(int i=0;i<expedition.names.Length;i++)
		{
			label.text = label.text + DicMsg.ToMsg(int.Parse(expedition.names[i]));
			if(i<(expedition.names.Length-1))
				label.text = label.text + ", ";
		}

		//시간 남은 경우엔 시간 처리울 위한 코루틴
		Expedtion_End_Check();
	}	

	public void onClick()
	{
		if(isOpen == false)
			return;
		UiExpeditionInfo.ins.BringIn(index);
	}


	#region endTimeCheck

	public void Expedtion_End_Check()
	{
		StartCoroutine(Co_WaitTimer());
	}

	IEnumerator Co_WaitTimer()
	{
		DataManager.GetExpeditionInfo _info = ExpeditionManager.ins.GetExpedition(index);
		if( _info == null )
		{
			goTime.SetActive(false);
			yield break;
		}

		goTime.SetActive(true);

		while(true)
		{

			// The end time comes from the info fetched once when the routine started; 1 h 2 m 3 s
			// shows as "01:02:03".
			TimeSpan _span = _info.end - PRealDate.Time;
			
			if( _span.TotalSeconds <= 0 )
			{
				//time end
				goTime.SetActive(false);
				yield break;
			}


			lbTime.text = string.Format("{0:00}:{1:00}:{2:00}", _span.Hours, _span.Minutes, _span.Seconds);

			// This wait uses scaled time, so it pauses when Time.timeScale is 0.
			yield return new WaitForSeconds(1.0f);
		}
	}

	#endregion
}
