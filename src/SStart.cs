/*
 * Startup signal, bound Once to StartCommand, which opens the main scene.
 */
using strange.extensions.signal.impl;

public class SStart : Signal //启动信号
{
	public SStart()
	{
		
	}
}
