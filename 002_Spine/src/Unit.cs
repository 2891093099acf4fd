/*
 * Abstract base for battle units. It holds identity, side and life flags, and creates its own HP
 * component in Awake. It also offers static helpers for horizontal distance checks and for
 * centring a target ring over one or more units. Subclasses supply the hit point and damage
 * handling, and DamageInfo is passed by reference so a handler's changes reach the caller.
 */
using System.Collections.Generic;
using UnityEngine;


public abstract class Unit : MonoBehaviour
{
	[Header("Unit")]
	public int unitCode;
	public int unitRating = 1;
	public float bodySize = 1f;

	/// <summary>
	/// Created in Awake, so a subclass that overrides Awake must call the base or unitHP stays
	/// null.
	/// </summary>
	UnittHP mUnitHP;
	public EUnitType unitType;
	public Transform mTn;
	public bool isLive1;
	public bool canTargetting;
	public EUnitSide mUnitSide;

	public UnittHP unitHP { get { return mUnitHP; } }
	public EUnitSide unitSide
	{
		get { return mUnitSide; }
		set { mUnitSide = value; }
	}

	/// <summary>
	/// Subclasses must implement this overload, while the three-argument overload does nothing
	/// unless it is overridden.
	/// </summary>
	public abstract void Damaged(ref DamageInfo _damageInfo, bool  _playBaseDamagedEffect = true);

	public abstract Vector3 hitPoint { get; }

	public virtual void Damaged(ref DamageInfo _damageInfo, bool _playBaseDamagedEffect, GameObject _specificParticles = null)
	{

	}

	public bool isLive_canTarget
	{
		get { return isLive1 && canTargetting; }
	}

	public bool isDead
	{
		get { return !isLive1; }
	}

	public Transform tn
	{
		get { return mTn; }
		set { mTn = value; }
	}

	protected virtual void Awake()
	{
		tn = transform;
		mUnitHP = gameObject.AddComponent<UnittHP>();
	}

	/// <summary>
	/// Distance is measured along x only, so vertical and depth offsets never affect range.
	/// </summary>
	public static float CalDist(Transform _a, Transform _b)
	{
		return CalDist(_b.position.x, _a.position.x);
	}

	public static float CalDist(float _a, float _b)
	{
		return Mathf.Abs(_a - _b);
	}

	public static bool InRange(Transform _a, Transform _b, float _atkRange)
	{
		float dist = CalDist(_a, _b);
		if (dist <= _atkRange)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Adds the target's body size to the reach, so range 2 with body 0.5 reaches anything within
	/// 2.5 on x, inclusive.
	/// </summary>
	public static bool InRange(Transform _a, Transform _b, float _atkRange, float _bodySide)
	{
		var dist = CalDist(_a, _b);
		var atkrange_bodyside = _atkRange + _bodySide;
		if (dist <= atkrange_bodyside)
		{
			return true;
		}
		return false;
	}

	public static Vector3 AveragePositionForTargetRing(List<Unit> _list)
	{
		// Only the first entry is null-checked, and an empty list throws from the indexer.
		if (_list[0] == null)
		{
			return Vector3.zero;
		}

		if (_list.Count == 1)
		{
			// A single unit is targeted at its own position plus the fixed front offset.
			return _list[0].tn.position + Const.PLAYER_FRONT;
		}
		return AveragePosition(_list);
	}

	public static Vector3 PositionForTargetRing(Unit _unit)
	{
		if (_unit != null && _unit.tn != null)
		{
			return _unit.tn.position + Const.PLAYER_FRONT;
		}
		return Vector3.zero;
	}

	public static Vector3 AveragePositionCenter(List<Unit> _list)
	{
		if (_list[0] == null)
		{
			return Vector3.zero;
		}

		if (_list.Count == 1)
		{
			return _list[0].hitPoint + Const.PLAYER_FRONT;
		}

		// The box starts at the first unit's hit point, so that unit is always included even if it
		// is dead. Null and dead units later in the list are skipped.
		Vector3 _min = _list[0].hitPoint;
		Vector3 _max = _list[0].hitPoint;

		for (int i = 0; i < _list.Count; i++)
		{
			if (_list[i] == null)
			{
				continue;
			}
			else if (!_list[i].isLive1)
			{
				continue;
			}

			if (_list[i].hitPoint.x < _min.x)
			{
				_min.x = _list[i].hitPoint.x;
			}
			else if (_list[i].hitPoint.x > _max.x)
			{
				_max.x = _list[i].hitPoint.x;
			}

			if (_list[i].hitPoint.y < _min.y)
			{
				_min.y = _list[i].hitPoint.y;
			}
			else if (_list[i].hitPoint.y > _max.y)
			{
				_max.y = _list[i].hitPoint.y;
			}

			if (_list[i].hitPoint.z < _min.z)
			{
				_min.z = _list[i].hitPoint.z;
			}
			else if (_list[i].hitPoint.z > _max.z)
			{
				_max.z = _list[i].hitPoint.z;
			}
		}

		// Returns the midpoint of the box, not the mean: units at x 2, 3 and 6 centre at 4.
		return (_min + _max)/2 + Const.PLAYER_FRONT;
	}

	/// <summary>
	/// Works like AveragePositionCenter but uses transform positions, except that a single unit
	/// uses its hit point. Entries are not null-checked.
	/// </summary>
	public static Vector3 AveragePosition(List<Unit> _list)
	{
		if (_list.Count == 1)
		{
			return _list[0].hitPoint + Const.PLAYER_FRONT;
		}
		Vector3 _min = _list[0].tn.position;
		Vector3 _max = _list[0].tn.position;

		for (int i = 0; i < _list.Count; i++)
		{
			if (!_list[i].isLive1)
			{
				continue;
			}

			if (_list[i].tn.position.x < _min.x)
			{
				_min.x = _list[i].tn.position.x;
			}
			else if (_list[i].tn.position.x > _max.x)
			{
				_max.x = _list[i].tn.position.x;
			}

			if (_list[i].tn.position.y < _min.y)
			{
				_min.y = _list[i].tn.position.y;
			}
			else if (_list[i].tn.position.y > _max.y)
			{
				_max.y = _list[i].tn.position.y;
			}

			if (_list[i].tn.position.z < _min.z)
			{
				_min.z = _list[i].tn.position.z;
			}
			else if (_list[i].tn.position.z > _max.z)
			{
				_max.z = _list[i].tn.position.z;
			}
		}

		return (_min + _max) / 2 + Const.PLAYER_FRONT;
	}
}
