/*
 * StrangeIoC context that wires the whole app: views to mediators, singletons for shared signals
 * and proxies, and signals to commands. Replacing the command binder with SignalCommandBinder lets
 * signals fire commands. Start kicks off the first scene by dispatching SStart once all bindings
 * exist.
 */
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.injector;
using strange.extensions.mediation.api;
using strange.framework.impl;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;


public class QContext : MVCSContext
{
	public QContext (MonoBehaviour view) : base (view)
    {
	}
	public QContext (MonoBehaviour view, ContextStartupFlags flags) : base (view, flags)
	{
	}
//绑定Command和Signal
	protected override void addCoreComponents()
	{
		base.addCoreComponents ();
		// The default command binder is unbound first so the signal-based one can take its place.
		// addCoreComponents runs before mapBindings, so commandBinder below is already
		// signal-based.
		injectionBinder.Unbind<ICommandBinder> ();
		injectionBinder.Bind<ICommandBinder> ().To<SignalCommandBinder> ().ToSingleton ();
	}

	public override IContext Start ()
	{
		// base.Start performs the mappings; only after that can SStart be fetched and dispatched,
		// which runs StartCommand.
		base.Start ();
		SStart start = injectionBinder.GetInstance<SStart> ();
		start.Dispatch ();

		return this;
	}
//绑定ViewMediator,Signal,Command,Model
	protected override void mapBindings()
	{
		//绑定PanelMediator及PanelView
		mediationBinder.Bind<PanelView> ().To<PanelMediator> ();

		//绑定EnterScene信号
		injectionBinder.Bind<SEnterScene>().ToSingleton();

		//绑定OpenAlert信号
		injectionBinder.Bind<SOpenAlert>().ToSingleton();

		//绑定CloseAlert信号
		injectionBinder.Bind<SCloseAlert>().ToSingleton();

		// ***********************************ViewMediator**********************************

        injectionBinder.Bind<InfoProxy>().ToSingleton();
        // Command-bound signals create a new command on each dispatch, with the signal's int
        // payload injected into the command's int property.
        commandBinder.Bind<SChangeTili>().To<ChangeTiliCommand>();
        commandBinder.Bind<SChangeStar>().To<ChangeStarCommand>();
		// Singleton bindings make every mediator and command that injects these signals share one
		// instance, so a single dispatch reaches all listeners.
		injectionBinder.Bind<SRefreshTili> ().ToSingleton ();
		injectionBinder.Bind<SRefreshStar> ().ToSingleton ();

		//MainView
		commandBinder.Bind<SSaveBest>().To<SaveBestCommand>();
		mediationBinder.Bind<MainView>().To<MainMediator>();

		//GameView
		mediationBinder.Bind<GameView>().To<GameMediator>();
		//SkinView
		injectionBinder.Bind<SkinProxy>().ToSingleton();
		mediationBinder.Bind<SkinView>().To<SkinMediator>();
		injectionBinder.Bind<SRefreshRoleList>().ToSingleton();
		commandBinder.Bind<SUnlockRole>().To<UnlockRoleCommand>();
		injectionBinder.Bind<SRefreshRole>().ToSingleton();
		commandBinder.Bind<SUseRole>().To<UseRoleCommand>();
		//ShopView
		mediationBinder.Bind<ShopView>().To<ShopMediator>();

        //TiliView
        mediationBinder.Bind<TiliView>().To<TiliMediator>();

        //EndView
        mediationBinder.Bind<EndView>().To<EndMediator>();

		injectionBinder.Bind<SClearGame>().ToSingleton();

        //视频
        mediationBinder.Bind<VideoView>().To<VideoMediator>();
		//SettingView
		mediationBinder.Bind<SettingView>().To<SettingMediator>();
		commandBinder.Bind<SChangeSound>().To<ChangeSoundCommand>();
		commandBinder.Bind<SChangeMusic>().To<ChangeMusicCommand>();
		injectionBinder.Bind<SRefreshSound>().ToSingleton();
		injectionBinder.Bind<SRefreshMusic>().ToSingleton();
		injectionBinder.Bind<AudioProxy>().ToSingleton();
		
		//开始启动信号
		commandBinder.Bind<SStart> ().To<StartCommand> ().Once ();
	}
}
