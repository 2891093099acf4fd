/*
 * Shows a hero's skill tooltip and drives it through a PFSM with BRING_IN and DISS_MISS states.
 * In_BringIn opens the tooltip from a NULL or DISS_MISS state and closes it when it was already in
 * BRING_IN, so a repeated call toggles it. In_DissMiss plays the close trigger and hides the
 * object after the clip length in real time. Out_BringIn and Out_DissMiss, handed to the machine
 * with each state, both stop running coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiTooltip : MonoBehaviour
{
	private PFSM fsm;

	public Transform body;

	public Animator anim;

	public UILabel lbDesc;

	public static UiTooltip ins { get; private set; }

	private void Awake()
	{
		ins = this;
		fsm = base.gameObject.AddComponent<PFSM>();
		if (body == null)
		{
			body = base.transform.Find("Body");
		}
		body.gameObject.SetActive(value: true);
		base.gameObject.SetActive(value: false);
	}

	private void OnDestroy()
	{
		if (ins == this)
		{
			ins = null;
		}
	}

	public void In_BringIn(int _heroId)
	{
		fsm.ChangeState(EState.BRING_IN, Out_BringIn);
		// The branch depends on fsm.preState after the change: BRING_IN closes the tooltip, while
		// NULL or DISS_MISS activates it, fills the text and plays the open trigger.
		switch (fsm.preState)
		{
		case EState.BRING_IN:
			In_DissMiss();
			break;
		case EState.NULL:
		case EState.DISS_MISS:
			base.gameObject.SetActive(value: true);
			UpdateDisplay(_heroId);
			anim.SetTrigger("play");
			break;
		}
	}

	public void In_DissMiss()
	{
		fsm.ChangeState(EState.DISS_MISS, Out_DissMiss);
		if (fsm.preState == EState.BRING_IN)
		{
			StartCoroutine(Co_DissMiss());
		}
	}

	private IEnumerator Co_DissMiss()
	{
		anim.SetTrigger("close");
		yield return new WaitForSecondsRealtime(PUtil.GetAnimationLength(anim, "close"));
		base.gameObject.SetActive(value: false);
	}

	private void Out_DissMiss()
	{
		StopAllCoroutines();
	}

	private void Out_BringIn()
	{
		StopAllCoroutines();
	}

	private void UpdateDisplay(int _heroId)
	{
		InfoHero infoHero = DicHero.dicData[_heroId];
		// The description starts with the hero's name message and a colon, and the formatted skill
		// text is appended at the end.
		lbDesc.text = string.Format("{0} : ", DicMsg.ToMsg(_heroId));
		string text = DicMsg.ToMsg(int.Parse(DicHero.dicData[_heroId].skillDesc));
		// Placeholders are rewritten to one-decimal format, so a value of 12.5 prints as "12.5"
		// and 3.0 prints as "3".
		text = text.Replace("{0}", "{0:0.#}");
		text = text.Replace("{1}", "{1:0.#}");
		InfoSkillSet[] allSkillSet = IxvedexSkill.GetAllSkillSet(_heroId);
		List<float> values = new List<float>();
		// skill_desc_1 chooses the value from the first skill set: 1 is a skill percent, 2 is
		// skill_time, 3 is skill_rate and 4 is extra2 of its skill order. Any other value adds
		// nothing.
		switch (infoHero.skill_desc_1)
		{
		case 1:
			values.Add(IxvedexHero.GetSkillPersent(EUnitSide.Player, _heroId, allSkillSet[0]));
			break;
		case 2:
			values.Add(allSkillSet[0].skill_time);
			break;
		case 3:
			values.Add(allSkillSet[0].skill_rate);
			break;
		case 4:
			values.Add(DicSkillOrder.dicData[allSkillSet[0].skill_order].extra2);
			break;
		}
		switch (infoHero.skill_desc_2)
		{
		case 1:
			values.Add(IxvedexHero.GetSkillPersent(EUnitSide.Player, _heroId, allSkillSet[1]));
			break;
		case 2:
			values.Add(allSkillSet[1].skill_time);
			break;
		case 3:
			values.Add(allSkillSet[1].skill_rate);
			break;
		case 4:
			values.Add(DicSkillOrder.dicData[allSkillSet[1].skill_order].extra2);
			break;
		}
		// With no values the text stays unformatted. If only skill_desc_2 adds a value, that value
		// fills {0}.
		if (values.Count == 1)
		{
			text = string.Format(text, values[0]);
		}
		else if (values.Count == 2)
		{
			text = string.Format(text, values[0], values[1]);
		}
		lbDesc.text += text;
	}
}
