/*
 * Runs on SChangeTili: applies the int delta to stamina, then sends the clamped result out through
 * SRefreshTili.
 */
using UnityEngine;
using strange.extensions.command.impl;

public class ChangeTiliCommand:Command
{
	[Inject]
	public InfoProxy infoProxy { get; set; }
	[Inject]
	public SRefreshTili refreshTili_signal { get; set; }
	[Inject]
	public int num{get;set;}

	public override void Execute()
	{
		infoProxy.ChangeTili (num);
		refreshTili_signal.Dispatch (infoProxy.GetTili());
	}
}
