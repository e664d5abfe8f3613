/// <summary>
/// Callback shapes shared by the controllers and views.
/// </summary>
public delegate void CallBack ();

public delegate void OnTap ();

public delegate void UpdateUnitEquipment ();

public delegate void FuntionWithParamInt (int value);

public delegate void FuntionWithParamString (string value);

public delegate void ShowAllAreaTrap (TrapType type);

public delegate void BuyStoneCallBack (BuyItemStatus status, StoneType type);
