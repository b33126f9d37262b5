/*
 * Writes the incoming score as the new best only when it is strictly higher; ties keep the old
 * value.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class SaveBestCommand : Command
{
	[Inject]
	public int best{get;set;}
	[Inject]
	public InfoProxy infoProxy{get;set;}
	public override void Execute()
	{
		if (best > infoProxy.GetBest())
		{
			infoProxy.SetBest (best);
		}
	}
}
