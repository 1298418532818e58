/*
 * Counts how often ContractInfo.RiskStatement calls its checker. It returns the checker's answer
 * until the checker first says true, and after that it returns true without calling the checker
 * again.
 */
using System.Runtime.Serialization;
using JALRITIA.DORVITEC.Trade;
using Xunit;

namespace Trade.Tests
{
    public class RiskStatementTests
    {
        [Fact]
        public void ContractAsksUntilTheRiskStatementIsAcceptedThenNoMore()
        {
            // The object is built without running any constructor, so only default field values
            // are set.
            var contract = (ContractInfo)FormatterServices.GetUninitializedObject(typeof(ContractInfo));
            int asked = 0;
            bool answer = false;
            RiskStatemenetAction checker = info => { asked++; return answer; };

            Assert.False(contract.RiskStatement(checker));
            answer = true;
            Assert.True(contract.RiskStatement(checker));
            answer = false;
            Assert.True(contract.RiskStatement(checker));
            Assert.Equal(2, asked);
        }
    }
}
