/*
 * Holds loading-screen tips parsed from text and hands them out in shuffled rounds. The
 * constructor keeps each non-empty line that does not start with "/" and turns a literal
 * backslash-n into a real newline. GetLoadingTip dequeues from a queue that is refilled in a fresh
 * random order whenever it runs dry, so each tip appears once per round.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FennoRo.Models
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using FennoRo.RPC;
    using UnityEngine;

    public class LoadingTipsTerms
    {
        List<string> _loadingTips = new List<string>();
        System.Collections.Generic.Queue<string> _loadingTipsQueue = new System.Collections.Generic.Queue<string>();
        
        public LoadingTipsTerms(string loadingTips)
        {
            // Splits on '\n' only, so a trailing '\r' from CRLF text stays part of the line.
            string[] lines = loadingTips.Split('\n');
            foreach (string line in lines)
            {
                if (string.IsNullOrEmpty(line))
                    continue;
                if (line.StartsWith("/"))
                    continue;

                string loadingTip = line.Replace(@"\n", "\n");
                this._loadingTips.Add(loadingTip);
            }
        }

        public string GetLoadingTip
        {
            get
            {
                // With no tips at all, the refill leaves the queue empty and an empty string is
                // returned.
                if (this._loadingTipsQueue.Count == 0)
                {
                    this.FillQueue();
                }
                if (this._loadingTipsQueue.Count > 0)
                {
                    return this._loadingTipsQueue.Dequeue();
                }
                return string.Empty;
            }
        }

        void FillQueue()
        {
            this._loadingTipsQueue.Clear();
            // Ordering by a new GUID for each element yields a random permutation of the list.
            var tips = this._loadingTips.OrderBy(x => Guid.NewGuid());
            foreach (var tip in tips)
            {
                this._loadingTipsQueue.Enqueue(tip);
            }
        }
    }
}
