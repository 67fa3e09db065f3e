/*
 * Checks two persisted stores: LastData values keyed by name or number under a product and a key,
 * and IniSection values addressed by position in one section of an ini file. It also covers unset
 * reads, bad positions, disposal and an unreadable file.
 */
using System;
using System.IO;
using Xunit;

namespace Ixvidex.Common.Tests
{
  public class PreferencesTests : HostTest
  {
    [Fact]
    public void LastDataKeepsValuesPerProductAndKey()
    {
      Product prod = Product.getCurProd();
      using (LastData last = new LastData(prod))
      {
        // Values never written read back as empty or zero.
        Assert.Equal("", last.get_String("never"));
        Assert.Equal(0, last.get_Int32(7u));
        last.set_String("drawing", "panel.dwg");
        last.set_String(3u, "three");
        last.set_Int32("offset", -1);
        last.set_UInt32(7u, 42u);
        last["scale"] = 0.125;
        last[9u] = 2.5;
      }
      // A second instance for the same product sees everything the first one wrote.
      using (LastData last = new LastData(prod))
      {
        Assert.Equal("panel.dwg", last.get_String("drawing"));
        Assert.Equal("three", last.get_String(3u));
        // -1 stored as Int32 reads back as UInt32 0xFFFFFFFF, which is uint.MaxValue, so both
        // views share one 32-bit value.
        Assert.Equal(uint.MaxValue, last.get_UInt32("offset"));
        Assert.Equal(42, last.get_Int32(7u));
        Assert.Equal(0.125, last["scale"]);
        Assert.Equal(2.5, last[9u]);
        string key = last.Key;
        // Changing Key switches to a separate set of values: a value written under Plot is not
        // visible once the original key is restored.
        last.Key = "Plot";
        Assert.Equal("", last.get_String("drawing"));
        last.set_UInt32("copies", 2u);
        last.Key = key;
        Assert.Equal(0u, last.get_UInt32("copies"));
      }
      using (LastData machine = new LastData())
        Assert.Equal("", machine.get_String("drawing"));
      Assert.Throws<ArgumentNullException>(() => new LastData(null));
    }

    [Fact]
    public void IniSectionIsReadAndWrittenByPosition()
    {
      string file = Path.Combine(Root, "plot.ini");
      using (IniSection section = new IniSection(file, "Plot"))
      {
        Assert.Equal(0u, section.ValueCount);
        // Naming the position equal to ValueCount appends an entry, whose value can then be set at
        // that position.
        section.set_NameAt(0u, "Paper");
        section.set_StringAt(0u, "A3");
        section.set_NameAt(1u, "Copies");
        section.set_Int32At(1u, -2);
        section.set_NameAt(2u, "Scale");
        section[2u] = 0.5;
        Assert.Equal(3u, section.ValueCount);
        Assert.Equal("Paper", section.get_NameAt(0u));
        Assert.Equal("A3", section.get_StringAt(0u));
        Assert.Equal(-2, section.get_Int32At(1u));
        // -2 read as unsigned is 4294967294.
        Assert.Equal(unchecked((uint)-2), section.get_UInt32At(1u));
        Assert.Equal(0.5, section[2u]);
        section.set_UInt32At(1u, 3u);
        section.set_NameAt(0u, "Sheet");
      }
      // Renaming position 0 kept its value, and entries are written in position order.
      Assert.Equal("[Plot]\nSheet=A3\nCopies=3\nScale=0.5\n", File.ReadAllText(file));
      using (IniSection again = new IniSection(file, "Plot"))
        Assert.Equal("A3", again.get_StringAt(0u));
    }

    [Fact]
    public void IniSectionRefusesPositionsPastTheEnd()
    {
      using (IniSection section = new IniSection(Path.Combine(Root, "plot.ini"), "Plot"))
      {
        section.set_NameAt(0u, "Paper");
        // Position 1 equals ValueCount but has no name yet, so setting a value there is refused as
        // a write, not as an out-of-range index.
        Assert.Equal("write not permitted.", Assert.Throws<UnauthorizedAccessException>(() => section.set_StringAt(1u, "A4")).Message);
        Assert.Throws<UnauthorizedAccessException>(() => section.set_Int32At(1u, 1));
        // Positions beyond ValueCount are out of range for every accessor.
        Assert.Throws<IndexOutOfRangeException>(() => section.set_StringAt(2u, "A4"));
        Assert.Throws<IndexOutOfRangeException>(() => section.set_NameAt(3u, "Copies"));
        Assert.Throws<IndexOutOfRangeException>(() => section.get_NameAt(1u));
        Assert.Throws<IndexOutOfRangeException>(() => section.get_Int32At(1u));
        Assert.Throws<IndexOutOfRangeException>(() => section[5u]);
        Assert.Equal(1u, section.ValueCount);
        // Only the name was set for Paper, so its value reads back empty.
        Assert.Equal("", section.get_String("Paper"));
      }
      IniSection gone = new IniSection(Path.Combine(Root, "plot.ini"), "Plot");
      gone.Dispose();
      Assert.Throws<InvalidOperationException>(() => gone.ValueCount);
    }

    [Fact]
    public void AnUnreadableFileIsReportedAsReadNotPermitted()
    {
      string dir = Path.Combine(Root, "folder.ini");
      using (IniSection section = new IniSection(dir, "Plot"))
      {
        // The path becomes a folder after construction, so the failure shows only when ValueCount
        // reads the file.
        File.Delete(dir);
        Directory.CreateDirectory(dir);
        Assert.Equal("read not permitted.", Assert.Throws<UnauthorizedAccessException>(() => section.ValueCount).Message);
      }
    }
  }
}
