/*
 * Runs when SChangeStar fires: adds the signal's int to the stored star count, then broadcasts the
 * clamped total through SRefreshStar.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class ChangeStarCommand : Command
{
	[Inject]
	public InfoProxy infoProxy { get; set; }
	[Inject]
	public int num { get; set; }
	[Inject]
	public SRefreshStar refreshStar_signal { get; set; }

	public override void Execute()
	{
		Debug.Log ("change star command");
		infoProxy.ChangeStar (num);
		refreshStar_signal.Dispatch (infoProxy.GetStar());
	}
}
