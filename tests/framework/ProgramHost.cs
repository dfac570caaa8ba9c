using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;

namespace Seagull.Tests.Framework
{
    /// <summary>
    /// Does the program's part for library code that reads the entry assembly (its version and
    /// copyright): runs a static test method in an application domain whose entry assembly is a
    /// small generated program.
    /// </summary>
    public class ProgramHost : MarshalByRefObject
    {
        /// <summary>
        /// A proxy to the instance living in the program's domain, built on the first Run and
        /// reused by all later ones.
        /// </summary>
        private static ProgramHost _remote;

        public static void Run(Type type, string method)
        {
            // Locking on the type means concurrent first calls build only one program and domain.
            lock (typeof(ProgramHost))
            {
                if (_remote == null)
                {
                    string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "seagull-host-" + Guid.NewGuid().ToString("N"))).FullName;
                    AssemblyBuilder ab = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("TestProgram"), AssemblyBuilderAccess.Save, dir);
                    ab.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyFileVersionAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "1.2.3.456" }));
                    ab.SetCustomAttribute(new CustomAttributeBuilder(typeof(AssemblyCopyrightAttribute).GetConstructor(new[] { typeof(string) }), new object[] { "© Test" }));
                    ab.DefineVersionInfoResource();
                    TypeBuilder tb = ab.DefineDynamicModule("TestProgram", "TestProgram.exe").DefineType("Program", TypeAttributes.Public);
                    MethodBuilder main = tb.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
                    main.GetILGenerator().Emit(OpCodes.Ret);
                    tb.CreateType();
                    // An entry point is required for ExecuteAssembly, and it makes the generated
                    // program the domain's entry assembly.
                    ab.SetEntryPoint(main, PEFileKinds.ConsoleApplication);
                    ab.Save("TestProgram.exe");

                    AppDomain domain = AppDomain.CreateDomain("TestProgram", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
                    // Runs the empty Main. What remains is the domain's entry assembly, not any
                    // work.
                    domain.ExecuteAssembly(Path.Combine(dir, "TestProgram.exe"));
                    // Because ProgramHost derives from MarshalByRefObject, this returns a proxy,
                    // and calls on it run in the program's domain.
                    _remote = (ProgramHost)domain.CreateInstanceAndUnwrap(typeof(ProgramHost).Assembly.FullName, typeof(ProgramHost).FullName);
                }
            }
            // The type travels as an assembly-qualified string so it is resolved again inside the
            // other domain.
            _remote.Invoke(type.AssemblyQualifiedName, method);
        }

        public void Invoke(string typeName, string method)
        {
            try
            {
                // Both public and non-public static methods are found. The method must take no
                // arguments, because none are passed.
                Type.GetType(typeName).GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            catch (TargetInvocationException ex)
            {
                // The remote failure's full text, stack included, becomes the message, so the test
                // reports the real cause instead of the reflection wrapper.
                throw new InvalidOperationException(ex.InnerException.ToString());
            }
        }
    }
}
