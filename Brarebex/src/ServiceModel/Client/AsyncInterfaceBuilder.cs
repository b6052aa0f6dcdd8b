/*
 * Generates, at run time, a Begin/End asynchronous counterpart of a synchronous WCF service
 * interface. Get checks that T is an interface and, under a lock, looks up or creates the
 * generated type in a per-instance cache. CreateAsyncInterface lazily creates one dynamic module
 * for all types this instance generates. It then defines an interface with a ServiceContract from
 * AddRequiredAttributes and copies the other source attributes. Each source method yields an
 * abstract Begin and End pair, and CreateAttributeBuilder re-creates each copied attribute,
 * forcing AsyncPattern on OperationContract ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.ServiceModel;
using Brarebex.Collections.Generic;

namespace Brarebex.ServiceModel.Client
{
    internal class AsyncInterfaceBuilder
    {
        /// <summary>
        /// FamANDAssem and Family combine bitwise to the Public access value, and Virtual with
        /// Abstract makes each defined method a bodiless interface member.
        /// </summary>
        private const MethodAttributes Attributes = MethodAttributes.FamANDAssem | MethodAttributes.Family | MethodAttributes.Virtual | MethodAttributes.Abstract;

        /// <summary>
        /// Maps each source interface to its generated type and is never cleared. Reuse matters
        /// because a module cannot define two types with the same name.
        /// </summary>
        private readonly Dictionary<Type, Type> _TypeCache = new Dictionary<Type, Type>();
        private readonly object _CacheLock = new object();

        /// <summary>
        /// Builds or reuses an existing type for a service interface
        /// </summary>
        /// <typeparam name="T">The service interface which should be an interface</typeparam>
        /// <returns>Type that implements the interface T</returns>
        public Type Get<T>()
        {
            var source = typeof(T);
            if (!source.IsInterface)
            {
                throw new InvalidOperationException("The type " + source.FullName + " must be an interface.");
            }

            // The lock covers the lookup and any creation GetOrAdd performs, so the lazy _Module
            // setup and the TypeBuilder work never run on two threads at once.
            lock (_CacheLock)
            {
                return _TypeCache.GetOrAdd(source, CreateAsyncInterface);
            }
        }

        /// <summary>
        /// Created on first use and then shared by every type this instance generates; it is only
        /// touched under _CacheLock.
        /// </summary>
        private ModuleBuilder _Module;

        private Type CreateAsyncInterface(Type sourceType)
        {
            if (_Module == null)
            {
                // Module is newly, create a dynamic assembly and a dynamic module for the types we will create
                var assemblyBuilder = AppDomain.CurrentDomain.DefineDynamicAssembly(
                    new AssemblyName("TestAssembly"),
                    AssemblyBuilderAccess.Run);
                _Module = assemblyBuilder.DefineDynamicModule("TestAssembly");
            }

            // ClassSemanticsMask has the same value as TypeAttributes.Interface, so together with
            // Abstract this defines an interface; a source named Ns.IFoo yields Ns.IFooAsync.
            TypeBuilder type = _Module.DefineType(sourceType.FullName + "Async", TypeAttributes.ClassSemanticsMask | TypeAttributes.Abstract);

            // The contract takes the source contract's name and namespace, or the source interface
            // name, so it matches the synchronous service. Source ServiceContract attributes are
            // skipped below so that only one remains.
            var contract = (ServiceContractAttribute)Attribute.GetCustomAttribute(sourceType, typeof(ServiceContractAttribute), false);
            AddRequiredAttributes(type, contract?.Name ?? sourceType.Name, contract?.Namespace);

            var sourceAttributes = from c in sourceType.GetCustomAttributesData()
                                   where c.Constructor.DeclaringType != typeof(ServiceContractAttribute)
                                   select c;

            foreach (var attr in sourceAttributes)
            {
                type.SetCustomAttribute(CreateAttributeBuilder(attr));
            }

            foreach (var method in sourceType.GetMethods())
            {
                var parameters = method.GetParameters();

                // For int Foo(string a), Begin becomes BeginFoo(string a, AsyncCallback callback,
                // object o) returning IAsyncResult.
                var beginParams = parameters.Select(p => p.ParameterType).Concat(new[]
                {
                    typeof(AsyncCallback), typeof(object)
                }).ToArray();

                MethodBuilder begin = type.DefineMethod("Begin" + method.Name, Attributes, typeof(IAsyncResult), beginParams);

                // Parameter positions are 1-based because position 0 is the return value, so
                // source names go at 1 to n and the two extra parameters at n+1 and n+2.
                for (int i = 0; i < parameters.Length; i++)
                {
                    begin.DefineParameter(i + 1, ParameterAttributes.None, parameters[i].Name);
                }

                begin.DefineParameter(parameters.Length + 1, ParameterAttributes.None, "callback");
                begin.DefineParameter(parameters.Length + 2, ParameterAttributes.None, "o");

                // Method attributes go onto Begin only; a copied OperationContract gets
                // AsyncPattern true, which marks the pair as one asynchronous operation.
                foreach (var attr in method.GetCustomAttributesData())
                {
                    begin.SetCustomAttribute(CreateAttributeBuilder(attr));
                }

                // End takes back the IAsyncResult and returns the source return type, so EndFoo in
                // the example above returns int.
                var end = type.DefineMethod("End" + method.Name, Attributes, method.ReturnType, new[]
                {
                    typeof(IAsyncResult)
                });
                end.DefineParameter(1, ParameterAttributes.None, "ar");
            }

            // The finished type is what the cache stores; the builder cannot be changed after
            // this.
            return type.CreateType();
        }

        /// <summary>
        /// The namespace is set only when the source contract gives one, so the default applies
        /// otherwise.
        /// </summary>
        private static void AddRequiredAttributes(TypeBuilder type, string interfaceName, string contractNamespace)
        {
            // Builds ServiceContract(Name = ...) and adds Namespace only when one is given; an
            // undecorated source IFoo gets the contract name IFoo.
            var constructor = typeof(ServiceContractAttribute).GetConstructor(new Type[0]);
            var properties = new List<PropertyInfo> { typeof(ServiceContractAttribute).GetProperty("Name") };
            var values = new List<object> { interfaceName };
            if (contractNamespace != null)
            {
                properties.Add(typeof(ServiceContractAttribute).GetProperty("Namespace"));
                values.Add(contractNamespace);
            }

            var nameBuilder = new CustomAttributeBuilder(constructor, new object[0], properties.ToArray(), values.ToArray());

            type.SetCustomAttribute(nameBuilder);
        }

        private static CustomAttributeBuilder CreateAttributeBuilder(CustomAttributeData data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            var propertyInfos = new List<PropertyInfo>();
            var propertyValues = new List<object>();

            var fieldInfos = new List<FieldInfo>();
            var fieldValues = new List<object>();

            // Named arguments are split by member kind because CustomAttributeBuilder takes
            // properties and fields in separate arrays.
            foreach (var arg in data.NamedArguments)
            {
                var field = arg.MemberInfo as FieldInfo;
                var property = arg.MemberInfo as PropertyInfo;
                var value = arg.TypedValue.Value;

                if (field != null)
                {
                    fieldInfos.Add(field);
                    fieldValues.Add(value);
                }
                else if (property != null)
                {
                    // An explicit AsyncPattern = false on the source operation is turned into true
                    // here.
                    if (data.Constructor.DeclaringType == typeof(OperationContractAttribute) && property.Name == "AsyncPattern")
                    {
                        // Always add async pattern
                        value = true;
                    }

                    propertyInfos.Add(property);
                    propertyValues.Add(value);
                }
            }

            if (data.Constructor.DeclaringType == typeof(OperationContractAttribute))
            {
                // When the source never named AsyncPattern it is appended, so
                // OperationContract(Name = "X") becomes Name = "X", AsyncPattern = true.
                if (propertyInfos.All(p => p.Name != "AsyncPattern"))
                {
                    // Add AsyncPattern
                    propertyInfos.Add(typeof(OperationContractAttribute).GetProperty("AsyncPattern"));
                    propertyValues.Add(true);
                }
            }

            return new CustomAttributeBuilder(
                data.Constructor,
                data.ConstructorArguments.Select(ctorArg => ctorArg.Value).ToArray(),
                propertyInfos.ToArray(),
                propertyValues.ToArray(),
                fieldInfos.ToArray(),
                fieldValues.ToArray()
                );
        }
    }
}
