/*
 * Stands in for the scanner host's native BOF_ADAPTER.dpl, which can't be had here. Built with
 * gcc into BOF_ADAPTER.dpl beside the plug-in. The adapter pointer the plug-in passes back is the
 * host example's own block: the output folder as UTF-16 text and a function that takes error
 * reports. Only the two exports the plug-in calls are here.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef void (*error_report)(uint32_t code, const uint16_t *message);

typedef struct
{
    const uint16_t *output_folder;
    error_report report;
} bof_adapter;

/* Index 0 is the output folder; other indices have no value here. The answer is a BSTR: on
 * Linux, Mono reads and frees it as a malloc'd block whose first 4 bytes hold the byte length,
 * the text starting just after them. */
uint16_t *GetTextVariableByIndex(bof_adapter *adapter, uint32_t index)
{
    const uint16_t *text = (adapter != NULL && index == 0 && adapter->output_folder != NULL) ? adapter->output_folder : (const uint16_t *)u"";
    size_t length = 0;
    while (text[length] != 0)
        length++;
    uint32_t bytes = (uint32_t)(length * sizeof(uint16_t));
    char *block = malloc(sizeof(uint32_t) + bytes + sizeof(uint16_t));
    if (block == NULL)
        return NULL;
    memcpy(block, &bytes, sizeof(uint32_t));
    memcpy(block + sizeof(uint32_t), text, bytes);
    memset(block + sizeof(uint32_t) + bytes, 0, sizeof(uint16_t));
    return (uint16_t *)(block + sizeof(uint32_t));
}

/* Hands the code and message to the host example, which prints and keeps them. */
int SetError(bof_adapter *adapter, uint32_t code, const uint16_t *message)
{
    if (adapter == NULL || adapter->report == NULL)
        return 0;
    adapter->report(code, message);
    return 1;
}
