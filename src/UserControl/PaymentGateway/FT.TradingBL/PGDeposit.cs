/*
 * Batches deposit records for one MSMQ queue. The constructor fixes the queue path and message
 * code, and Add appends to an in-memory list. SendDataToOMS then sends each record in insertion
 * order, labelled with the code's text, and empties the list so the instance can take a new batch.
 */
using System.Collections.Generic;
using System.Messaging;
using FT.PG.OMSDepositStruct;

namespace FT.TradingBL
{
    public class PGDeposit
    {
        private string strQueuePath;
        private short intMessageCode;
        private List<tagDepositStruct> lstDeposits = new List<tagDepositStruct>();

        public PGDeposit(string strMsmqPath, short intMsgCode)
        {
            strQueuePath = strMsmqPath;
            intMessageCode = intMsgCode;
        }

        public void Add(tagDepositStruct objDeposit)
        {
            lstDeposits.Add(objDeposit);
        }

        //Sends each deposit to the Manager's queue, labelled with the message code
        public void SendDataToOMS()
        {
            using (MessageQueue objQueue = new MessageQueue(strQueuePath))
            {
                foreach (tagDepositStruct objDeposit in lstDeposits)
                {
                    objQueue.Send(objDeposit, intMessageCode.ToString());
                }
            }
            // Reached only when every Send returned; an exception leaves the whole list in place.
            lstDeposits.Clear();
        }
    }
}
