using Xunit;
namespace Tests { public class SmokeTests { [Fact] public void Works() { Assert.Equal(1, new JALRITIA.DataEventArgs<int>(1).Data); } } }
