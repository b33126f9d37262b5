// Stand-in for StrangeIoC: the MVCS context, injection, signals, signal-bound commands and view
// mediation, with only what the game calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.context.api;
using strange.extensions.injector;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using strange.framework.impl;
using UnityEngine;

/// <summary>Marks a property that the context sets from its bindings.</summary>
[AttributeUsage(AttributeTargets.Property)]
public class InjectAttribute : Attribute
{
}

namespace strange.framework.impl
{
    public class Binding
    {
        internal Type value;
        internal bool singleton;
        internal bool once;

        public Binding To<T>()
        {
            value = typeof(T);
            return this;
        }

        public Binding ToSingleton()
        {
            singleton = true;
            return this;
        }

        /// <summary>The command runs on the first dispatch only.</summary>
        public Binding Once()
        {
            once = true;
            return this;
        }
    }
}

namespace strange.extensions.injector
{
    public class InjectionBinder
    {
        readonly Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();
        readonly Dictionary<Type, object> singletons = new Dictionary<Type, object>();

        public Binding Bind<T>()
        {
            return bindings[typeof(T)] = new Binding { value = typeof(T) };
        }

        public void Unbind<T>()
        {
            bindings.Remove(typeof(T));
            singletons.Remove(typeof(T));
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T));
        }

        internal object GetInstance(Type type)
        {
            if (type.IsInstanceOfType(this))
                return this;
            // A type with no binding throws KeyNotFoundException here, where StrangeIoC throws its
            // own InjectionException.
            var binding = bindings[type];
            if (singletons.TryGetValue(type, out var instance))
                return instance;
            instance = Activator.CreateInstance(binding.value);
            if (binding.singleton)
                singletons[type] = instance;
            Inject(instance);
            return instance;
        }

        /// <summary>Sets each [Inject] property from the given values by type, else from the bindings.</summary>
        internal void Inject(object target, params object[] given)
        {
            foreach (var prop in target.GetType().GetProperties().Where(p => p.IsDefined(typeof(InjectAttribute))))
                prop.SetValue(target, given.FirstOrDefault(prop.PropertyType.IsInstanceOfType) ?? GetInstance(prop.PropertyType));
        }
    }
}

namespace strange.extensions.signal.impl
{
    public class BaseSignal
    {
        internal event Action<object[]> dispatched;

        protected void Raise(object[] args)
        {
            dispatched?.Invoke(args);
        }
    }

    public class Signal : BaseSignal
    {
        Action listener;

        public void AddListener(Action callback)
        {
            listener += callback;
        }

        public void RemoveListener(Action callback)
        {
            listener -= callback;
        }

        public void Dispatch()
        {
            listener?.Invoke();
            Raise(new object[0]);
        }
    }

    public class Signal<T> : BaseSignal
    {
        Action<T> listener;

        public void AddListener(Action<T> callback)
        {
            listener += callback;
        }

        public void RemoveListener(Action<T> callback)
        {
            listener -= callback;
        }

        public void Dispatch(T type1)
        {
            listener?.Invoke(type1);
            Raise(new object[] { type1 });
        }
    }
}

namespace strange.extensions.command.api
{
    public interface ICommandBinder
    {
        Binding Bind<T>();
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute()
        {
        }
    }

    /// <summary>Each dispatch of a bound signal makes a new command, injects it and runs it.</summary>
    public class SignalCommandBinder : ICommandBinder
    {
        [Inject]
        public InjectionBinder injectionBinder { get; set; }

        public Binding Bind<T>()
        {
            injectionBinder.Bind<T>().ToSingleton();
            var signal = (BaseSignal)injectionBinder.GetInstance(typeof(T));
            var binding = new Binding();
            Action<object[]> run = null;
            run = args =>
            {
                if (binding.once)
                    signal.dispatched -= run;
                var command = (Command)Activator.CreateInstance(binding.value);
                injectionBinder.Inject(command, args);
                command.Execute();
            };
            signal.dispatched += run;
            return binding;
        }
    }
}

namespace strange.extensions.mediation.api
{
    public class MediationBinder
    {
        readonly InjectionBinder injectionBinder;
        readonly Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();

        internal MediationBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public Binding Bind<T>()
        {
            return bindings[typeof(T)] = new Binding();
        }

        /// <summary>Injects the view, then adds its mediator, injects it and calls OnRegister.</summary>
        internal void Register(View view)
        {
            view.registered = true;
            injectionBinder.Inject(view);
            if (!bindings.TryGetValue(view.GetType(), out var binding))
                return;
            var mediator = (Mediator)view.gameObject.AddComponent(binding.value);
            injectionBinder.Inject(mediator, view);
            mediator.OnRegister();
        }
    }
}

namespace strange.extensions.mediation.impl
{
    using strange.extensions.context.impl;

    public class View : MonoBehaviour
    {
        internal bool registered;

        protected virtual void Awake()
        {
            Register(false);
        }

        protected virtual void Start()
        {
            Register(true);
        }

        protected virtual void OnDestroy()
        {
            GetComponent<Mediator>()?.OnRemove();
        }

        /// <summary>With a context on this object or a parent; in Start, else with the first context.</summary>
        void Register(bool fallBack)
        {
            if (registered)
                return;
            MVCSContext context = null;
            for (var t = transform; t != null && context == null; t = t.parent)
                context = t.GetComponent<ContextView>()?.context as MVCSContext;
            if (context == null && fallBack)
                context = MVCSContext.firstContext;
            context?.mediationBinder.Register(this);
        }
    }

    public class Mediator : MonoBehaviour
    {
        public virtual void OnRegister()
        {
        }

        public virtual void OnRemove()
        {
        }
    }
}

namespace strange.extensions.context.api
{
    public enum ContextStartupFlags
    {
        AUTOMATIC
    }

    public interface IContext
    {
        IContext Start();
    }
}

namespace strange.extensions.context.impl
{
    public class ContextView : MonoBehaviour
    {
        public IContext context { get; set; }
    }

    public class MVCSContext : IContext
    {
        internal static MVCSContext firstContext;
        readonly GameObject contextView;

        public MVCSContext(MonoBehaviour view) : this(view, ContextStartupFlags.AUTOMATIC)
        {
        }

        public MVCSContext(MonoBehaviour view, ContextStartupFlags flags)
        {
            if (firstContext == null)
                firstContext = this;
            contextView = view.gameObject;
            addCoreComponents();
            // Unlike StrangeIoC's MVCSContext, whose core components include a bound
            // ICommandBinder, addCoreComponents here binds none. A subclass must bind
            // ICommandBinder in its override, or this lookup throws KeyNotFoundException.
            commandBinder = injectionBinder.GetInstance<ICommandBinder>();
            Start();
        }

        public InjectionBinder injectionBinder { get; private set; }

        public MediationBinder mediationBinder { get; private set; }

        public ICommandBinder commandBinder { get; private set; }

        protected virtual void addCoreComponents()
        {
            injectionBinder = new InjectionBinder();
            mediationBinder = new MediationBinder(injectionBinder);
        }

        /// <summary>Maps the bindings, then mediates the views already under the context view.</summary>
        public virtual IContext Start()
        {
            mapBindings();
            foreach (var view in contextView.GetComponentsInChildren<View>(true))
                if (!view.registered)
                    mediationBinder.Register(view);
            return this;
        }

        protected virtual void mapBindings()
        {
        }
    }
}
