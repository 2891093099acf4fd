/// <summary>
/// Handler of unit and skill events (ActionNotice, UnitManager).
/// </summary>
public delegate void GameEventDelegate(EAction _event, object _o);
