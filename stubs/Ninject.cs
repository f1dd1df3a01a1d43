// Stand-in for Ninject and Ninject.Web.Common: the members NinjectWebCommon calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace Ninject
{
    public interface IKernel : IDisposable
    {
        Binding<T> Bind<T>();
    }

    public class Binding<T>
    {
        public StandardKernel Kernel;

        public void To<U>() where U : T
        {
            ToMethod(k => (T)Kernel.TryGet(typeof(U)));
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            Kernel.Bindings[typeof(T)] = delegate { return method(Kernel); };
        }
    }

    public class StandardKernel : IKernel
    {
        public Dictionary<Type, Func<object>> Bindings = new Dictionary<Type, Func<object>>();

        public Binding<T> Bind<T>()
        {
            return new Binding<T> { Kernel = this };
        }

        public object TryGet(Type type)
        {
            Func<object> make;
            if (Bindings.TryGetValue(type, out make))
                return make();
            // Takes the first public constructor and resolves each parameter recursively, unlike
            // Ninject, which picks the constructor with the most resolvable parameters.
            var c = type.GetConstructors().FirstOrDefault();
            if (c == null || type.IsAbstract || type == typeof(string))
                return null;
            return c.Invoke(c.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            Bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel { get { return kernel; } }

        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            DependencyResolver.SetResolver(((StandardKernel)kernel).TryGet, t => new object[0]);
        }

        public void ShutDown()
        {
            kernel.Dispose();
        }
    }

    public class OnePerRequestHttpModule : IHttpModule
    {
        /// <summary>
        /// Hooks nothing in this stub, unlike Ninject, whose module releases request-scoped objects
        /// at the end of each request.
        /// </summary>
        public void Init(HttpApplication application)
        {
        }

        public void Dispose()
        {
        }
    }

    public class NinjectHttpModule : OnePerRequestHttpModule
    {
    }

    public class HttpApplicationInitializationHttpModule : OnePerRequestHttpModule
    {
    }
}
