// Stand-in for Ninject and Ninject.Web.Common (not served here): just the members NinjectWebCommon calls.
// Its kernel builds bound types through their binding, other concrete types by reflection, and
// answers null for the rest, so that MVC falls back to its defaults.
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
        object TryGet(Type type);
    }

    public class Binding<T>
    {
        public IKernel Kernel;
        public Dictionary<Type, Func<object>> Bindings;

        public void To<U>() where U : T
        {
            Bindings[typeof(T)] = delegate { return Kernel.TryGet(typeof(U)); };
        }

        public void ToMethod(Func<IKernel, T> method)
        {
            Bindings[typeof(T)] = delegate { return method(Kernel); };
        }
    }

    public class StandardKernel : IKernel
    {
        private Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

        public Binding<T> Bind<T>()
        {
            return new Binding<T> { Kernel = this, Bindings = bindings };
        }

        public object TryGet(Type type)
        {
            Func<object> make;
            if (bindings.TryGetValue(type, out make))
                return make();
            if (type.IsAbstract || type.IsValueType || type == typeof(string))
                return null;
            var c = type.GetConstructors().OrderByDescending(x => x.GetParameters().Length).FirstOrDefault();
            if (c == null)
                return null;
            return c.Invoke(c.GetParameters().Select(p => TryGet(p.ParameterType)).ToArray());
        }

        public void Dispose()
        {
            bindings.Clear();
        }
    }
}

namespace Ninject.Web.Common
{
    public class Bootstrapper
    {
        private static IKernel kernel;

        public IKernel Kernel
        {
            get { return kernel; }
        }

        public void Initialize(Func<IKernel> createKernel)
        {
            kernel = createKernel();
            DependencyResolver.SetResolver(kernel.TryGet, t => new object[0]);
        }

        public void ShutDown()
        {
            if (kernel != null)
                kernel.Dispose();
            kernel = null;
        }
    }

    public class HttpModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
        }

        public void Dispose()
        {
        }
    }

    public class OnePerRequestHttpModule : HttpModule
    {
    }

    public class NinjectHttpModule : HttpModule
    {
    }

    public class HttpApplicationInitializationHttpModule : HttpModule
    {
    }
}
