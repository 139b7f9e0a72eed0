/*
 * Checks how ClientPluginAttribute is read back. The two assembly-level attributes declared above,
 * one without and one with a config type, are found by GetAttributesForAssembly both with and
 * without an explicit assembly. GetPluginId maps each plugin type to the GUID parsed from its
 * attribute's string. A type that has no attribute gives null, and an assembly that has none gives
 * an empty array. A malformed GUID string throws a FormatException only when the attributes are
 * read, which a dynamic assembly is built to show.
 */
using System;
using System.Reflection;
using System.Reflection.Emit;
using ECMCommander.Interfaces;
using ECMCommander.Interfaces.Tests;
using Xunit;

[assembly: ClientPlugin("Sample", typeof(SamplePlugin), "0c8e6c1e-5b0b-4b47-9e4d-8e1f7d3a1a11")]
[assembly: ClientPlugin("Configured", typeof(ConfiguredPlugin), typeof(SamplePlugin), "5d2f0a4e-0b7c-4e54-a1c4-3b9a6f2e7d10")]

namespace ECMCommander.Interfaces.Tests
{
    public class SamplePlugin { }

    public class ConfiguredPlugin { }

    public class ClientPluginAttributeTests
    {
        [Fact]
        public void AttributesOfAnAssemblyAndPluginIdsAreReadBack()
        {
            // Without an argument the test expects the same two attributes as the explicit call on
            // this test assembly below.
            ClientPluginAttribute[] attributes = ClientPluginAttribute.GetAttributesForAssembly();

            Assert.Equal(2, attributes.Length);
            ClientPluginAttribute configured = Array.Find(attributes, a => a.Name == "Configured");
            Assert.Equal(typeof(ConfiguredPlugin), configured.PluginType);
            Assert.Equal(typeof(SamplePlugin), configured.ConfigType);
            Assert.Equal(2, ClientPluginAttribute.GetAttributesForAssembly(typeof(SamplePlugin).Assembly).Length);
            Assert.Equal(new Guid("0c8e6c1e-5b0b-4b47-9e4d-8e1f7d3a1a11"), ClientPluginAttribute.GetPluginId(typeof(SamplePlugin)));
            Assert.Equal(new Guid("5d2f0a4e-0b7c-4e54-a1c4-3b9a6f2e7d10"), ClientPluginAttribute.GetPluginId(typeof(ConfiguredPlugin)));
        }

        [Fact]
        public void AnUnknownTypeHasNoPluginId()
        {
            // The test class is in the right assembly but is no plugin type, so the lookup is by
            // type and not by assembly.
            Assert.Null(ClientPluginAttribute.GetPluginId(typeof(ClientPluginAttributeTests)));
            Assert.Empty(ClientPluginAttribute.GetAttributesForAssembly(typeof(Xunit.FactAttribute).Assembly));
        }

        [Fact]
        public void ABadGuidFailsWhenTheAttributesAreRead()
        {
            // The bad attribute goes on an assembly built at run time, because on this test
            // assembly it would make every read in the other tests fail too.
            AssemblyBuilder assembly = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("BadGuidPlugin"), AssemblyBuilderAccess.Run);
            // This is the three-argument constructor without a config type, matching the "Sample"
            // declaration.
            ConstructorInfo constructor = typeof(ClientPluginAttribute).GetConstructor(new Type[] { typeof(string), typeof(Type), typeof(string) });
            assembly.SetCustomAttribute(new CustomAttributeBuilder(constructor, new object[] { "Bad", typeof(SamplePlugin), "not a guid" }));

            Exception error = Record.Exception(() => ClientPluginAttribute.GetAttributesForAssembly(assembly));

            // Reflection can wrap an exception thrown by an attribute's constructor in
            // TargetInvocationException, so the inner exception is unwrapped before its type is
            // checked.
            Assert.IsType<FormatException>(error is TargetInvocationException ? error.InnerException : error);
        }
    }
}
