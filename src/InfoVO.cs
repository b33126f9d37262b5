/*
 * Value holder whose setters clamp stars to 0..99999 and stamina to 0..10, so 9 plus 3 stamina
 * becomes 10.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class InfoVO{
	private int _star;
	private int _tili;
	public InfoVO(int star,int tili)
	{
		this.star = star;
		this.tili = tili;
	}

	public int star{
		set{ 
			_star = Mathf.Clamp (value, 0, 99999);
		}
		get{ 
			return _star;
		}
	}
	public int tili{
		set{
			_tili = Mathf.Clamp (value, 0, 10);
		}
		get{ 
			return _tili;
		}
	}
}
