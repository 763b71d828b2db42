/*
 * Holds one head view's sprite and offsets. HeadSprite returns an assigned sprite and otherwise
 * loads one from HeadLocation on every read, without caching. Both setters assign the same field.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Head
{
	public int backFaceIndex;
	
	private Sprite _headSprite;

    public Sprite HeadSprite
	{
		get
		{
			if(this._headSprite == null){

				return this.HeadSprite2;
			}else{
				
				return this._headSprite;
			}
		}
		set
		{
			this._headSprite = value;
		}
	}

	public string HeadLocation;
    public Vector3 offset;
    public Vector3 offsetReversed;

	public Sprite HeadSprite2
	{
		get
		{
			if(this.HeadLocation == string.Empty){

				return null;
			}
			return Resources.Load(this.HeadLocation, typeof(Sprite)) as Sprite;
		}
		set{
			this._headSprite = value;
		}
	}
}
