/*
 * Keeps one CancellationTokenSource per caller-supplied key, so later calls can cancel work
 * started under the same key. CreateToken replaces any entry and GetOrCreateToken reuses one.
 * Cancel cancels, disposes and removes the entry. CancelAndCreateToken chains Cancel and
 * CreateToken, so each new run under a key cancels the one before it.
 */
namespace This.Tasks;

using System.Collections.Generic ;
using System.Threading ;

public class CancellationTokenStore
   {
    private readonly IDictionary<object,CancellationTokenSource> tokenSources ;

    public CancellationTokenStore ()
       {
        this.tokenSources = new Dictionary<object,CancellationTokenSource>() ;
    }

    public CancellationToken CreateToken ( object key )
       {
        CancellationTokenSource tokenSource = new CancellationTokenSource() ;
        // Overwrites an existing source for the key without cancelling or disposing it;
        // CancelAndCreateToken is the path that cancels first.
        this.tokenSources[key] = tokenSource ;

        return tokenSource.Token ;
    }

    public CancellationToken GetOrCreateToken ( object key )
       {
        if ( !this.tokenSources.TryGetValue(key, out CancellationTokenSource? tokenSource) )
           {
            tokenSource = new CancellationTokenSource() ;
            this.tokenSources[key] = tokenSource ;
        }

        return tokenSource.Token ;
    }

    public void Cancel ( object key )
       {
        if ( this.tokenSources.TryGetValue(key, out CancellationTokenSource? tokenSource) )
           {
            tokenSource.Cancel() ;
            tokenSource.Dispose() ;

            this.tokenSources.Remove(key) ;
        }
    }

    public CancellationToken CancelAndCreateToken ( object key )
       {
        this.Cancel(key) ;
        return this.CreateToken(key) ;
    }
}
