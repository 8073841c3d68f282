/*
 * Hands out cancellation tokens by name, so separate callers can share one token and later cancel
 * it by that name. One dictionary maps each name to its current source. GetCToken creates or
 * reuses a source, and both cancel methods remove entries, so the next GetCToken for that name
 * starts fresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CYRINO.Health.Core.Extensions;
using CYRINO.Mobile.Logging;
using CYRINO.Mobile.Util;

namespace CYRINO.Health.Core.Helpers
{
    public class CancellationTokensController

    {
        private readonly Dictionary<string, CancellationTokenSource> _ctsSources = new Dictionary<string, CancellationTokenSource> ();

        public CancellationToken GetCToken(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name", "'name' cannot be null or empty string");
            }

            CancellationTokenSource ctsSouce;
            // A source that was already cancelled is not reused; a new one replaces it under the
            // same name.
            if (_ctsSources.TryGetValue(name, out ctsSouce) && !ctsSouce.IsCancellationRequested)
            {
                return ctsSouce.Token;
            }

            var newCToken = new CancellationTokenSource();
            _ctsSources[name] = newCToken;
            return newCToken.Token;
        }

        public bool CancelCToken(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                Logger.Warn("Called CancelToken with empty 'name'. Nothing cancelled.");
            }
            else
            {
                CancellationTokenSource ctsSouce;
                if (_ctsSources.TryGetValue(name, out ctsSouce))
                {
                    // The entry is removed even when it was already cancelled. True is returned
                    // only when this call did the cancelling, and unknown names give false.
                    _ctsSources.Remove(name);
                    if (!ctsSouce.IsCancellationRequested)
                    {
                        ctsSouce.Cancel();
                        return true;
                    }
                }
            }

            return false;
        }

        public int CancelAllCTokens()
        {
            int cancelledCount = 0;

            // ToList copies the pairs first, because removing from a Dictionary while enumerating
            // it directly would throw.
            foreach (var pair in _ctsSources.ToList())
            {
                _ctsSources.Remove(pair.Key);
                if (!pair.Value.IsCancellationRequested)
                {
                    pair.Value.Cancel();
                    cancelledCount++;
                }
            }

            return cancelledCount;
        }
    }
}
