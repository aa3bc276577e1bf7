/*
 * Chooses the computer's two cards in the memory game. MemoryScript reports every revealed card to
 * MemorizeCard and removes matched cards through ForgetCard, so the list holds seen, unmatched
 * cards. Think first looks there for two cards of the same Type and otherwise reveals the first
 * two available cards of a shuffled list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MemoryAIScript {

    private bool bSuperAI = false;
    private bool bSmartAI = true;

    /// <summary>
    /// MemorizeCard removes before adding, so a card seen twice appears once; ArrayList.Remove on
    /// an absent card does nothing.
    /// </summary>
    private ArrayList CardsInMemory = new ArrayList();
    
    /*
    	Finds a pair of cards to show
    */
    public void Think(MemoryScript MS)
    {
        if( bSmartAI )
        {
            // APPROACH - IF ANY CARDS IN MEMORY MATCH->FLIP, ELSE RANDOM
            for( int k = 0; k < CardsInMemory.Count; k++ )
            {
                for( int j = k+1; j < CardsInMemory.Count; j++ )
                {
                    MemoryCardScript C = (MemoryCardScript)CardsInMemory[k];
                    MemoryCardScript D = (MemoryCardScript)CardsInMemory[j];
                    
                    if( C.Type == D.Type )
                    {
                        C.Reveal();
                        D.Reveal();
                        return;
                    }
                }
            }
        }

        // RANDOM APPROACH
        ArrayList n = new ArrayList();
        foreach( MemoryCardScript X in MS.GetAllCards() )
        {
            if( !bSuperAI )
            {
                // RANDOM ADD TO LIST
                int a = Random.Range(0, n.Count + 1);
                // Random.Range with ints excludes the upper bound, so a card goes to any of the
                // n.Count + 1 insertion points; for example, the third card lands at index 0, 1 or
                // 2.
                n.Insert(a, X);
            }
            else 
                n.Add(X);
        }

        int numRevealed = 0;
        foreach( MemoryCardScript m in n )
        {
            if( m.IsAvailable() )
            {
                m.Reveal();
                numRevealed++;
            }
            
            if( numRevealed >= 2 )
                break;
        }
    }

    public void MemorizeCard(MemoryScript MS, MemoryCardScript a_Card)
    {
        ForgetCard(a_Card);

        // MEMORIZE CARD
        CardsInMemory.Add(a_Card);
    }

    public void ForgetCard(MemoryCardScript a_Card)
    {
        CardsInMemory.Remove(a_Card);
    }
}
