/*
 * Scene entry point: on wake it creates the context and adds the QPool and ResManager components.
 */
using UnityEngine;
using strange.extensions.context.impl;


[RequireComponent(typeof(PanelView))]
public class QRoot : ContextView 
{
	void Awake()
	{
		context = new QContext (this);
		gameObject.AddComponent (typeof (QPool));
        gameObject.AddComponent(typeof (ResManager));
    }
}
