// Stand-in for Obsidian's InteractionInvoker: hands each interaction to the handler the host registered.
//
// Hosting API: register one synchronous handler that shows the interaction modally and returns when it is finished,
//     interactionInvoker.SetHandler(interaction => ShowModal(interaction));
// Invoke returns after the handler, so the caller reads the answer from the interaction object.
using System;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian
{
    public class InteractionInvoker : IInteractionInvoker
    {
        private Action<IInteraction> _handler;

        public void SetHandler(Action<IInteraction> handler)
        {
            _handler = handler;
        }

        public void Invoke<T>(T interaction) where T : IInteraction
        {
            if (_handler == null)
                throw new InvalidOperationException("No handler is registered to show " + interaction.GetType().Name);

            _handler(interaction);
        }
    }
}
