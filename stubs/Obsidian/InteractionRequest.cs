// Stand-in for Obsidian's InteractionRequest: hands each raised interaction to the handler the host registered.
//
// Hosting API: the window that shows interactions registers one handler,
//     interactionRequest.SetHandler(interaction => ShowAndWaitAsync(interaction));
// the handler's task completes when the interaction is finished (see InteractionAwareViewModelBase.HandleInteraction);
// RaiseAsync then returns the same interaction object, now holding the answer.
using System;
using System.Threading.Tasks;
using taldario.Obsidian.Interaction;

namespace taldario.Obsidian.Trigger
{
    public class InteractionRequest : IInteractionRequest
    {
        private Func<IInteraction, Task> _handler;

        public void SetHandler(Func<IInteraction, Task> handler)
        {
            _handler = handler;
        }

        public async Task<T> RaiseAsync<T>(T interaction) where T : IInteraction
        {
            if (_handler == null)
                throw new InvalidOperationException("No handler is registered to show " + interaction.GetType().Name);

            await _handler(interaction);
            return interaction;
        }

        public void Raise<T>(T interaction) where T : IInteraction
        {
            _ = RaiseAsync(interaction);
        }
    }
}
