/*
 * Role (skin) commands run by StrangeIoC with injected proxies and signals. UnlockRoleCommand
 * checks an index against SkinProxy's best-score and star thresholds, spends the stars, unlocks
 * the role and dispatches role and star refresh signals. UseRoleCommand selects a role, picking a
 * random owned one for -1, and signals entry to MainView. RoleVO holds one role's thresholds and
 * unlock state.
 */
using System;
using strange.extensions.command.impl;

public class GetRoleListCommand : Command
{
    [Inject]
    public SkinProxy skinProxy { get; set; }

    public override void Execute()
    {
    }
}

public class UnlockRoleCommand : Command
{

    [Inject]
    public int unlockIdx { get; set; }
    [Inject]
    public SkinProxy skinProxy { get; set; }
    [Inject]
    public InfoProxy infoProxy { get; set; }
    [Inject]
    public SRefreshRole refreshRole_signal { get; set; }
    [Inject]
    public SRefreshStar refreshStar_signal { get; set; }    
    public override void Execute()
    {

        int starNum = skinProxy.GetStarLine()[unlockIdx];
        if (infoProxy.GetBest() >= skinProxy.GetBestLine()[unlockIdx] && infoProxy.GetStar() >= skinProxy.GetStarLine()[unlockIdx])
        {
            infoProxy.ChangeStar(-starNum);
            skinProxy.UnlockRole(unlockIdx);
            refreshRole_signal.Dispatch(skinProxy.GetAllRole());
            refreshStar_signal.Dispatch(infoProxy.GetStar());
            
        }
        
        
    }

}

public class UseRoleCommand : Command
{
    [Inject]
    public int useIdx { get; set; }
    [Inject]
    public SkinProxy skinProxy { get; set; }
    [Inject]
    public SEnterScene enterScene_signal { get; set; }

    public override void Execute()
    {
        // -1 means any owned role. Range's upper bound is exclusive, so every owned entry can be
        // picked, and the owned list must not be empty.
        if (useIdx == -1)
        {
            int[] hasArray = skinProxy.GetAllRole();
            skinProxy.UseRole(hasArray[UnityEngine.Random.Range(0, hasArray.Length)]);
            enterScene_signal.Dispatch(EScene.MainView);

        }
        else
        {
            
            // A role that isn't owned leaves the selection unchanged and dispatches nothing.
            if (skinProxy.CheckRole(skinProxy.GetAllRole(), useIdx))
            {
                skinProxy.UseRole(useIdx);
                enterScene_signal.Dispatch(EScene.MainView);
            }

        }
    }

}





public class RoleVO
{
    /// <summary>
    /// Holds one role's star and best-score requirements and whether it is unlocked.
    /// </summary>
    public RoleVO(int star, int best, bool unlock)
    {
        this.star = star;
        this.best = best;
        this.unlock = unlock;
    }

    public int star { get; set; }
    public int best { get; set; }

    public bool unlock { get; set; }


}
