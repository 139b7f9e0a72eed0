/*
 * Checks KeywordingPropertyBag and its property collection. A bag with an id, a short name and
 * four typed values is saved to XML through a stream and through a file, then loaded back with
 * case-insensitive names, and its decimal value does not survive. Further tests cover a wrong root
 * element, a KeywordingProperty holding at most one value of one exact type, and lookups and
 * updates reaching only the first entry whose name matches.
 */
using System;
using System.IO;
using System.Text;
using ECMCommander.Interfaces;
using Xunit;

namespace ECMCommander.Interfaces.Tests
{
    public class KeywordingPropertyBagTests
    {
        static KeywordingPropertyBag SampleBag()
        {
            KeywordingPropertyBag bag = new KeywordingPropertyBag() { PluginId = Guid.NewGuid(), ShortName = "Invoice" };
            bag.Properties.SetPropertyValue("Number", 42);
            bag.Properties.SetPropertyValue("Customer", "ACME");
            bag.Properties.SetPropertyValue("Due", new DateTime(2026, 12, 31, 10, 30, 0));
            // The decimal is stored here but lost by the save, as AssertLoaded checks.
            bag.Properties.SetPropertyValue("Amount", 12.5m);
            return bag;
        }

        static void AssertLoaded(KeywordingPropertyBag saved, KeywordingPropertyBag loaded)
        {
            Assert.Equal(saved.PluginId, loaded.PluginId);
            Assert.Equal("Invoice", loaded.ShortName);
            // The count stays 4, so the Amount entry survives the round trip with a null value.
            Assert.Equal(4, loaded.Properties.Count);
            Assert.Equal(42, loaded.Properties.GetPropertyValue("number"));
            Assert.Equal("ACME", loaded.Properties.GetPropertyValue("CUSTOMER"));
            Assert.Equal(new DateTime(2026, 12, 31, 10, 30, 0), loaded.Properties.GetPropertyValue("Due"));
            // Decimal has no XML element, so the value is gone after a save and load.
            Assert.Null(loaded.Properties.GetPropertyValue("Amount", "default"));
        }

        [Fact]
        public void SavesAndLoadsThroughAStreamAndAFile()
        {
            KeywordingPropertyBag bag = SampleBag();
            MemoryStream stream = new MemoryStream();
            bag.Save(stream);
            Assert.Contains("<property>", Encoding.UTF8.GetString(stream.ToArray()));
            // Save leaves the stream at its end, so it is rewound before loading.
            stream.Position = 0;
            AssertLoaded(bag, KeywordingPropertyBag.FromStream(stream));

            string file = Path.GetTempFileName();
            try
            {
                // The file is first filled with 10000 characters, so loading fails if saving
                // leaves stale bytes after the shorter XML.
                File.WriteAllText(file, new string('x', 10000));
                bag.Save(file);
                AssertLoaded(bag, KeywordingPropertyBag.FromFile(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void MalformedXmlFailsToLoad()
        {
            MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes("<otherroot/>"));

            // A document with a different root element cannot be loaded and throws
            // InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => KeywordingPropertyBag.FromStream(stream));
        }

        [Fact]
        public void APropertyHoldsOneValueOfAnExactType()
        {
            KeywordingProperty property = new KeywordingProperty() { IntValue = 5 };
            // Setting StringValue clears IntValue, so Value returns the string.
            property.StringValue = "x";
            Assert.Null(property.IntValue);
            Assert.Equal("x", property.Value);

            // Setting another typed slot to null leaves the current value alone.
            property.DoubleValue = null;
            Assert.Equal("x", property.Value);

            // A short has no typed slot, so assigning it clears the string and stores nothing.
            property.Value = (short)3;
            Assert.Null(property.Value);
            Assert.Null(property.StringValue);
        }

        [Fact]
        public void ValuesAreFoundAndUpdatedByTheFirstMatchingName()
        {
            KeywordingPropertyCollection properties = new KeywordingPropertyCollection();
            // A name that is missing returns the given default.
            Assert.Equal("default", properties.GetPropertyValue("Missing", "default"));

            properties.SetPropertyValue("Status", "open");
            // Add skips the name check, which leaves two entries that differ only in case.
            properties.Add(new KeywordingProperty() { Name = "STATUS", StringValue = "second" });
            // The update reaches only the first entry and swaps its string for a Guid, so the
            // second entry keeps "second".
            properties.SetPropertyValue("status", Guid.Empty);
            Assert.Equal(Guid.Empty, properties.GetPropertyValue("Status"));
            Assert.Equal("second", properties[1].Value);

            // Null clears the first entry's value without removing it, so the lookup returns null
            // instead of the default, which applies only to missing names.
            properties.SetPropertyValue("Status", null);
            Assert.Equal(2, properties.Count);
            Assert.Null(properties.GetPropertyValue("Status", "default"));
        }
    }
}
