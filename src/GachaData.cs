/*
 * Holds two small records. NameBrave pairs a scene number with a name. The serializable GachaData
 * is a named entry with a type, a stone count and six float RentTypeUnit values. Only NameBrave
 * has a Clone.
 */
using UnityEngine;

public class NameBrave
{
	public  int scene;
	public string name;
	public NameBrave ()
	{
	}

	public NameBrave(int Scene,string Name)
	{
	    this.scene = Scene;
	    this.name = Name;
    }

	/// <summary>
	/// Returns a new NameBrave with the same scene and name.
	/// </summary>
	public NameBrave Clone ()
	{
		return new NameBrave {
			scene= this.scene,
			name= this.name
		};
	}
}

[System.Serializable]
public class GachaData
{
	public string GachaName;
	public int Type;
	public int NumberStone;
	/// <summary>
	/// The six floats are set positionally by the constructor in order 01 to 06; nothing here
	/// checks their range or their total.
	/// </summary>
	public float RentTypeUnit01;
	public float RentTypeUnit02;
	public float RentTypeUnit03;
	public float RentTypeUnit04;
	public float RentTypeUnit05;
    public float RentTypeUnit06;

    public GachaData()
    {
    }

    public GachaData(
        string name,
		int type,
		int numberStone,
		float rentTypeUnit01,
		float rentTypeUnit02,
		float rentTypeUnit03,
		float rentTypeUnit04,
		float rentTypeUnit05,
        float rentTypeUnit06
	)
	{
		this.GachaName = name;
		this.Type = type;
		this.NumberStone = numberStone;
		this.RentTypeUnit01 = rentTypeUnit01;
		this.RentTypeUnit02 = rentTypeUnit02;
		this.RentTypeUnit03 = rentTypeUnit03;
		this.RentTypeUnit04 = rentTypeUnit04;
		this.RentTypeUnit05 = rentTypeUnit05;
        this.RentTypeUnit06 = rentTypeUnit06;
    }
}
